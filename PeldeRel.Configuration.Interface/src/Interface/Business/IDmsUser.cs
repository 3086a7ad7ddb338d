/*
 * Describes one user for a drop-down in which only Langname is shown, and typed text is matched
 * against its start. The ids, logon and full names, the one-character status, the index state and
 * Pnr stay hidden but travel with the chosen entry.
 */
namespace PeldeRel.Configuration.Interface.Business
{
  public interface IDmsUser
  {
    // USER_ID	INTEGER		O
    [ListDropDownInfo(Visible = false)]
    int Id { get; set; }

    // LANGNAME	CHAR	40	
    [ListDropDownInfo(Visible = true, SearchStrategy = DropDownSearchStrategy.StartsWith)]
    string Langname { get; set; }

    // USR_LOGON	CHAR	30	O
    [ListDropDownInfo(Visible = false)]
    string Anmeldename { get; set; }

    // U_NAME	CHAR	128	O
    [ListDropDownInfo(Visible = false)]
    string Vollname { get; set; }

    // SYSROWID	SYSROWID	48	O
    [ListDropDownInfo(Visible = false)]
    string Sysrowid { get; set; }

    // STATUS	CHAR	1	O
    [ListDropDownInfo(Visible = false)]
    string UserStatus { get; set; }

    // SYSINDEXSTATE	INTEGER	NOT_NULL	O
    [ListDropDownInfo(Visible = false)]
    int Sysindexstate { get; set; }

    // PNR	CHAR	15	O
    [ListDropDownInfo(Visible = false)]
    string Pnr { get; set; }
  }
}

/*
 * Describes one format rule for a drop-down. Only the rule text is shown, sorted and given the
 * full width, and it is matched by contained alphanumeric text; the row id and rule name stay
 * hidden.
 */
namespace PeldeRel.Configuration.Interface.Business
{
  public interface IFormatregel
  {
    // SYSROWID	SYSROWID	48
    // (IndexKey), O
    [ListDropDownInfo(Visible = false)]
    string SysRowId { get; set; }

    // FR_NAME	CHAR	30
    // O
    [ListDropDownInfo(Visible = false)]
    string FormatregelName { get; set; }

    // FR_REGEL	
    // CHAR254
    // O, NOT_NULL
    [ListDropDownInfo(Visible = true, SearchStrategy = DropDownSearchStrategy.ContainsAlphanumeric, WidthPercent = 100, Sort = true)]
    string Regel { get; set; }
  }
}

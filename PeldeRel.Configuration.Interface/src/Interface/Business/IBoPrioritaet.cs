/*
 * Describes one priority row for a drop-down. Only PrioBez is marked visible, while the id, row
 * id, index state, modifying user and timestamp stay hidden but still come along with a selected
 * entry.
 */
namespace PeldeRel.Configuration.Interface.Business
{
  using System;

  public interface IBoPrioritaet
  {
    // SYSTIMESTAMP	DATETIME		O
    [ListDropDownInfo(Visible = false)]
    DateTime Systimestamp { get; set; }

    // SYSROWID	SYSROWID	48	O
    [ListDropDownInfo(Visible = false)]
    string Sysrowid { get; set; }

    // PRIO_BEZ	CHAR	30
    [ListDropDownInfo(Visible = true)]
    string PrioBez { get; set; }

    // PRIO_ID	INTEGER	NOT_NULL
    [ListDropDownInfo(Visible = false)]
    int PrioId { get; set; }

    // SYSMODIFYUSER	CHAR	32	O
    [ListDropDownInfo(Visible = false)]
    string Sysmodifyuser { get; set; }

    // SYSINDEXSTATE	INTEGER	NOT_NULL	O
    [ListDropDownInfo(Visible = false)]
    int Sysindexstate { get; set; }
  }
}

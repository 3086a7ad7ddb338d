/*
 * Describes one document or voucher status that appears both in the status grid and in drop-downs;
 * ListInfo and ListDropDownInfo decide separately what each of these views shows. The grid shows
 * the name, the context and Koli flags and the standard text, none of them sorted. Drop-downs show
 * only the name, sorted. The status raises change notifications for binding and can be cloned.
 */
namespace PeldeRel.Configuration.Interface.Business
{
  using System;
  using System.ComponentModel;

  public interface IStatus : INotifyPropertyChanged, ICloneable
  {
    [ListInfo(Visible = false)]
    [ListDropDownInfo(Visible = false)]
    string StatusSysrowid { get; set; }

    [ListInfo(Visible = false, Sort = false)]
    [ListDropDownInfo(Visible = false)]
    int StatusId { get; set; }

    [ListInfo(Visible = true, Sort = false)]
    [ListDropDownInfo(Visible = true, Sort = true)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "STATUS_BEZ")]
    string StatusBez { get; set; }

    [ListInfo(Visible = true, Sort = false)]
    [ListDropDownInfo(Visible = false)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "STATUS_KONTEXT")]
    bool StatusKontext { get; set; }

    [ListInfo(Visible = true, Sort = false)]
    [ListDropDownInfo(Visible = false)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "STATUS_KOLI")]
    bool StatusKoli { get; set; }

    [ListInfo(Visible = true, Sort = false)]
    [ListDropDownInfo(Visible = false)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "STATUS_STANDARD")]
    string StatusStandard { get; set; }

    /// <summary>
    /// This is the only grid property marked Sort = true, so its value fixes the row order even
    /// though the column itself is hidden.
    /// </summary>
    [ListInfo(Visible = false, Sort = true, SortComparer = SortComparer.Default)]
    [ListDropDownInfo(Visible = false)]
    int StatusReihenfolge { get; set; }

    [ListInfo(Visible = false, Sort = false)]
    [ListDropDownInfo(Visible = false)]
    bool StatusNichteditierbar { get; set; }
  }
}

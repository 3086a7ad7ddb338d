/*
 * Top level of the filing tree. An area holds its folders in Ordner, and each folder points back
 * through its Bereich property, so the two links describe one relation from both sides. In the
 * grid, id, name and access list take 10, 60 and 30 percent; drop-downs show only NameDms, matched
 * by its start.
 */
namespace PeldeRel.Configuration.Interface.Business.ARP
{
  using System;
  using System.Collections.Generic;

  public interface IArpBereich : ICloneable
  {
    [ListInfo(Visible = true, WidthPercent = 10)]
    [ListDropDownInfo(Visible = false)]
    int Id { get; set; }

    [ListInfo(Visible = false)]
    [ListDropDownInfo(Visible = false)]
    int FubId { get; set; }

    [ListInfo(Visible = true, WidthPercent = 60)]
    [ListDropDownInfo(Visible = true, SearchStrategy = DropDownSearchStrategy.StartsWith)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "Arp_NameDms")]
    string NameDms { get; set; }

    [ListInfo(Visible = true, WidthPercent = 30)]
    [ListDropDownInfo(Visible = false)]
    string Zugriffsliste { get; set; }

    [ListInfo(Visible = false)]
    IList<IArpOrdner> Ordner { get; set; }

    string SysrowId { get; set; }    
  }
}

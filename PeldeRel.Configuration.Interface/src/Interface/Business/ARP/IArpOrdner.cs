/*
 * Middle level of the filing tree. A folder links up to its area through Bereich and down to its
 * registers, and each register points back through its own Ordner property. The grid gives id,
 * name and access list 10, 40 and 35 percent; drop-downs show only the name, matched by its start.
 */
namespace PeldeRel.Configuration.Interface.Business.ARP
{
  using System;
  using System.Collections.Generic;

  public interface IArpOrdner : ICloneable
  {
    [ListInfo(Visible = true, WidthPercent = 10)]
    [ListDropDownInfo(Visible = false)]
    int Id { get; set; }

    [ListInfo(Visible = true, WidthPercent = 40)]
    [ListDropDownInfo(Visible = true, SearchStrategy = DropDownSearchStrategy.StartsWith)]
    string Name { get; set; }

    [ListInfo(Visible = true, WidthPercent = 35)]
    [ListDropDownInfo(Visible = false)]
    string Zugriffsliste { get; set; }

    [ListInfo(Visible = false)]
    [ListDropDownInfo(Visible = false)]
    IArpBereich Bereich { get; set; }

    [ListDropDownInfo(Visible = false)]
    [ListInfo(Visible = false)]
    IList<IArpRegister> Register { get; set; }

    string SysrowId { get; set; }    
  }
}

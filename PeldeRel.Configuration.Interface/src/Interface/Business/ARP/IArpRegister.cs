/*
 * Bottom level of the filing tree: a register names its folder through Ordner and holds no
 * children of its own. Only id and name show in the grid, and the hidden access list still keeps a
 * 35 percent width. Drop-downs match the name by its start.
 */
using System;

namespace PeldeRel.Configuration.Interface.Business.ARP
{
  public interface IArpRegister : ICloneable
  {
    [ListInfo(Visible = true, WidthPercent = 10)]
    [ListDropDownInfo(Visible = false)]
    int Id { get; set; }

    [ListInfo(Visible = true, WidthPercent = 40)]
    [ListDropDownInfo(Visible = true, SearchStrategy = DropDownSearchStrategy.StartsWith)]
    string Name { get; set; }

    [ListInfo(Visible = false, WidthPercent = 35)]
    [ListDropDownInfo(Visible = false)]
    string Zugriffsliste { get; set; }

    [ListInfo(Visible = false)]
    [ListDropDownInfo(Visible = false)]
    IArpOrdner Ordner { get; set; }

    [ListInfo(Visible = false)]
    [ListDropDownInfo(Visible = false)]
    string SysrowId { get; set; }    
  }
}

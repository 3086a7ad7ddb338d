/*
 * Describes one stamp. Name, path and text appear in the list at 20, 30 and 30 percent, and the
 * validity text at 20 percent, so the four visible columns fill the full width. Font, size,
 * colour, shape, scaling and position are hidden plain values. UserIds holds a list of user ids,
 * and IDmsDataManger.GetStempel accepts a user id to filter stamps by.
 */
namespace PeldeRel.Configuration.Interface.Business
{
  using System;
  using System.Collections.Generic;

  public interface IStempel
  {
    [ListInfo(Visible = false)]
    int Id { get; set; }

    /// <summary>
    /// Id and Guid both identify a stamp; IDmsDataManger looks a single stamp up by Guid.
    /// </summary>
    [ListInfo(Visible = false)]
    Guid Guid { get; set; }

    [ListInfo(Visible = true, WidthPercent = 20)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "Stempel_Name")]
    string Name { get; set; }

    [ListInfo(Visible = true, WidthPercent = 30)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "Stempel_Pfad")]
    string Pfad { get; set; }

    [ListInfo(Visible = true, WidthPercent = 30)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "Stempel_Text")]
    string Text { get; set; }

    [ListInfo(Visible = false)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "Stempel_Schriftart")]
    string Schriftart { get; set; }

    [ListInfo(Visible = false)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "Stempel_Textgroesse")]
    int Textgroesse { get; set; }

    [ListInfo(Visible = false)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "Stempel_Textfarbe")]
    int Textfarbe { get; set; }

    [ListInfo(Visible = false)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "Stempel_TextForm")]
    int TextForm { get; set; }

    [ListInfo(Visible = false)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "Stempel_Skaliert")]
    int Skaliert { get; set; }

    [ListInfo(Visible = false)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "Stempel_Position")]
    int Position { get; set; }

    /// <summary>
    /// Gueltigkeit is numeric and hidden; the list shows GueltigkeitText instead, which alone
    /// carries the Stempel_Gueltigkeit resource entry.
    /// </summary>
    [ListInfo(Visible = false)]
    int Gueltigkeit { get; set; }

    [ListInfo(Visible = true, WidthPercent = 20)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "Stempel_Gueltigkeit")]
    string GueltigkeitText { get; set; }

    [ListInfo(Visible = false)]
    IList<int> UserIds { get; set; }
  }
}

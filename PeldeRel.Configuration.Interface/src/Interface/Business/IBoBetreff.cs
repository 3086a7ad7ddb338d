/*
 * Describes one subject description row for the configuration grid. Each visible text for filing
 * area, folder and register sits beside a nullable id that is marked Visible = false, so the list
 * shows names while the ids travel hidden with the row. Each Localization attribute points a
 * visible column at an entry in the Default resource set. The row also carries status, priority
 * and mandant texts, the format rule, and the modifying user and timestamp.
 */
namespace PeldeRel.Configuration.Interface.Business
{
  using System;

  public interface IBoBetreff
  {
    /// <summary>
    /// This is the only column marked Sort = true, and it uses the numeric-and-alphanumeric
    /// comparer rather than the Default comparer that the other sorted lists here name.
    /// </summary>
    [ListInfo(Visible = true, Sort = true, SortComparer = SortComparer.NumericAndAlphanumericSortComparer)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "BETREFF_EXT")]
    string BetreffExt { get; set; }

    [ListInfo(Visible = true)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "ARP_BEREICH_BEZ")]
    string ArpBereichBez { get; set; }

    /// <summary>
    /// The id is nullable, so a row can carry an area text with no area id. The same holds for the
    /// folder and register ids below.
    /// </summary>
    [ListInfo(Visible = false)]
    int? ArpBereichId { get; set; }

    [ListInfo(Visible = true)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "ARP_ORDNER_BEZ")]
    string ArpOrdnerBez { get; set; }

    [ListInfo(Visible = false)]
    int? ArpOrdnerId { get; set; }

    [ListInfo(Visible = true)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "ARP_REGISTER_BEZ")]
    string ArpRegisterBez { get; set; }

    [ListInfo(Visible = false)]
    int? ArpRegisterId { get; set; }

    [ListInfo(Visible = false)]
    int Sysindexstate { get; set; }

    [ListInfo(Visible = true)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "FORMATREGEL")]
    string Formatregel { get; set; }

    [ListInfo(Visible = false)]
    string Sysrowid { get; set; }

    [ListInfo(Visible = true)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "SYSMODIFYUSER")]
    string Sysmodifyuser { get; set; }

    [ListInfo(Visible = true)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "SYSTIMESTAMP")]
    DateTime Systimestamp { get; set; }

    [ListInfo(Visible = false)]
    bool IsNew { get; set; }

    [ListInfo(Visible = false)]
    string Fehler { get; set; }

    [ListInfo(Visible = true)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "DOKU_STATUS_BEZ")]
    string DokuStatusBez { get; set; }

    [ListInfo(Visible = true)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "ERLEDIGUNG_BEZ")]
    string ErledigungBez { get; set; }

    [ListInfo(Visible = true)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "KENNTNIS_BEZ")]
    string KenntnisBez { get; set; }

    [ListInfo(Visible = true)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "PRIO_BEZ")]
    string PrioBez { get; set; }
    
    [ListInfo(Visible = true)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "MANDANT_BEZ")]
    string MandantBez { get; set; }

    /// <summary>
    /// WiBez is hidden and has no Localization entry, unlike the other display texts in this row.
    /// </summary>
    [ListInfo(Visible = false)]
    string WiBez { get; set; }
  }
}

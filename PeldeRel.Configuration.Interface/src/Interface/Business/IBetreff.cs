/*
 * Describes one subject-line rule row for a configurable grid: its BetreffExt text, its Bereich,
 * Ordner and Register placement, Pe and Pa document-type fields, status flags, format rule and
 * change fields. The ListInfo attribute on each property sets whether the column shows, whether it
 * sorts and with which comparer. The Localization attribute names the header's ResourceEntry in
 * the Default resource set. Only BetreffExt is sortable. Each Arp and Dokuart Bez column has a
 * hidden nullable Id or Nr partner, while PeAbsenderBez and PaEmpfaengerBez have none.
 */
using Torderel.Framework.Localization;
using System;

namespace PeldeRel.Configuration.Interface.Business
{
    /// <summary>
    /// Visibility comes from each ListInfo attribute, not from the region a property sits in. The
    /// Hidden Properties region holds four visible columns (Formatregel, HandakteCheck,
    /// Sysmodifyuser and Systimestamp), and the Visible Properties region holds hidden ones such as
    /// the Id and Nr fields. Every property with Visible = true has a Localization entry and no
    /// property with Visible = false does, so a column made visible also needs a ResourceEntry. No
    /// WidthPercent is set here. The nullable bool? columns can be true, false or null.
    /// </summary>
    public interface IBetreff
    {
        #region Visible Properties

        /// <summary>
        /// Gets or sets the BetreffExt.
        /// </summary>
        [ListInfo(Visible = true, Sort = true, SortComparer = SortComparer.NumericAndAlphanumericSortComparer)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry="BETREFF_EXT")]
        string BetreffExt { get; set; }

        /// <summary>
        /// Gets or sets the ArpBereichBez.
        /// </summary>
        [ListInfo(Visible = true)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "ARP_BEREICH_BEZ")]
        string ArpBereichBez { get; set; }

        /// <summary>
        /// Gets or sets the ArpBereichId.
        /// </summary>
        [ListInfo(Visible = false)]
        int? ArpBereichId { get; set; }

        /// <summary>
        /// Gets or sets the ArpOrdnerBez.
        /// </summary>
        [ListInfo(Visible = true)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "ARP_ORDNER_BEZ")]
        string ArpOrdnerBez { get; set; }

        /// <summary>
        /// Gets or sets the ArpOrdnerId.
        /// </summary>
        [ListInfo(Visible = false)]
        int? ArpOrdnerId { get; set; }

        /// <summary>
        /// Gets or sets the ArpRegisterBez.
        /// </summary>
        [ListInfo(Visible = true)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "ARP_REGISTER_BEZ")]
        string ArpRegisterBez { get; set; }

        /// <summary>
        /// Gets or sets the ArpRegisterId.
        /// </summary>
        [ListInfo(Visible = false)]
        int? ArpRegisterId { get; set; }

        /// <summary>
        /// Gets or sets the PeDokuartNr.
        /// </summary>
        [ListInfo(Visible = false)]
        int? PeDokuartNr { get; set; }

        /// <summary>
        /// Gets or sets the PeDokuartBez.
        /// </summary>
        [ListInfo(Visible = true)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "PE_DOKUART_BEZ")]
        string PeDokuartBez { get; set; }

        /// <summary>
        /// Gets or sets the PeAbsenderBez.
        /// </summary>
        [ListInfo(Visible = true)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "PE_ABSENDER_BEZ")]
        string PeAbsenderBez { get; set; }

        /// <summary>
        /// Gets or sets the PaDokuartNr.
        /// </summary>
        [ListInfo(Visible = false)]
        int? PaDokuartNr { get; set; }

        /// <summary>
        /// Gets or sets the PaDokuartBez.
        /// </summary>
        [ListInfo(Visible = true)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "PA_DOKUART_BEZ")]
        string PaDokuartBez { get; set; }

        /// <summary>
        /// Gets or sets the PaEmpfaengerBez.
        /// </summary>
        [ListInfo(Visible = true)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "PA_EMPFAENGER_BEZ")]
        string PaEmpfaengerBez { get; set; }

        /// <summary>
        /// Gets or sets the PaStatus.
        /// </summary>
        [ListInfo(Visible = true)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "PA_STATUS")]
        bool? PaStatus { get; set; }

        /// <summary>
        /// Gets or sets the PeStatus.
        /// </summary>
        [ListInfo(Visible = true)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "PE_STATUS")]
        bool? PeStatus { get; set; }

        /// <summary>
        /// Gets or sets the Sysindexstate.
        /// </summary>
        [ListInfo(Visible = false)]
        int Sysindexstate { get; set; }

        /// <summary>
        /// Gets or sets the WiBez.
        /// </summary>
        [ListInfo(Visible = false)]
        string WiBez { get; set; }

        #endregion

        #region Hidden Properties

        /// <summary>
        /// Gets or sets the Formatregel.
        /// </summary>
        [ListInfo(Visible = true)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "FORMATREGEL")]
        string Formatregel { get; set; }

        /// <summary>
        /// Gets or sets the HandakteCheck.
        /// </summary>
        [ListInfo(Visible = true)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "HANDAKTE_CHECK")]
        bool? HandakteCheck { get; set; }

        /// <summary>
        /// Gets or sets the Sysrowid.
        /// </summary>
        [ListInfo(Visible = false)]
        string Sysrowid { get; set; }

        /// <summary>
        /// Gets or sets Sysmodifyuser.
        /// </summary>
        [ListInfo(Visible = true)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "SYSMODIFYUSER")]
        string Sysmodifyuser { get; set; }

        /// <summary>
        /// Gets or sets the Systimestamp.
        /// </summary>
        [ListInfo(Visible = true)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "SYSTIMESTAMP")]
        DateTime Systimestamp { get; set; }

        /// <summary>
        /// Gets or sets IsNew.
        /// </summary>
        [ListInfo(Visible = false)]
        bool IsNew { get; set; }

        #endregion

        /// <summary>
        /// Fehler sits outside both regions, is hidden, and has no header resource, like Sysrowid,
        /// Sysindexstate and IsNew.
        /// </summary>
        [ListInfo(Visible = false)]
        string Fehler { get; set; }
    }
}

/*
 * Narrows the IBetreff row for a check grid by redeclaring every member with new attributes. Four
 * columns stay visible: BetreffExt at 40 percent width, ArpBereichBez at 15, ArpOrdnerBez at 15
 * and ArpRegisterBez at 25, which sum to 95 percent. Every other member becomes hidden, and
 * BetreffExt keeps its sort with NumericAndAlphanumericSortComparer. Members hidden here keep
 * their Localization entries, so here, unlike in IBetreff, a hidden column can carry a header
 * resource. Because each member hides rather than overrides, one class property implements both
 * interfaces, while the attributes that are found depend on which interface type is inspected.
 */
using Torderel.Framework.Localization;
using System;

namespace PeldeRel.Configuration.Interface.Business
{
    public interface IBetreffCheck : IBetreff
    {
        #region Visible Properties

        /// <summary>
        /// Gets or sets the BetreffExt.
        /// </summary>
        [ListInfo(Visible = true, Sort = true, SortComparer = SortComparer.NumericAndAlphanumericSortComparer, WidthPercent=40)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "BETREFF_EXT")]
        #pragma warning disable CS0108
        string BetreffExt { get; set; }
#pragma warning restore CS0108


        /// <summary>
        /// Gets or sets the ArpBereichBez.
        /// </summary>
        [ListInfo(Visible = true, WidthPercent = 15)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "ARP_BEREICH_BEZ")]
        #pragma warning disable CS0108
        string ArpBereichBez { get; set; }
#pragma warning restore CS0108

        /// <summary>
        /// Gets or sets the ArpBereichId.
        /// </summary>
        [ListInfo(Visible = false)]
        #pragma warning disable CS0108
        int? ArpBereichId { get; set; }
#pragma warning restore CS0108

        /// <summary>
        /// Gets or sets the ArpOrdnerBez.
        /// </summary>
        [ListInfo(Visible = true, WidthPercent = 15)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "ARP_ORDNER_BEZ")]
        #pragma warning disable CS0108
        string ArpOrdnerBez { get; set; }
#pragma warning restore CS0108

        /// <summary>
        /// Gets or sets the ArpOrdnerId.
        /// </summary>
        [ListInfo(Visible = false)]
        #pragma warning disable CS0108
        int? ArpOrdnerId { get; set; }
#pragma warning restore CS0108

        /// <summary>
        /// Gets or sets the ArpRegisterBez.
        /// </summary>
        [ListInfo(Visible = true, WidthPercent = 25)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "ARP_REGISTER_BEZ")]
        #pragma warning disable CS0108
        string ArpRegisterBez { get; set; }
#pragma warning restore CS0108

        /// <summary>
        /// Gets or sets the ArpRegisterId.
        /// </summary>
        [ListInfo(Visible = false)]
        #pragma warning disable CS0108
        int? ArpRegisterId { get; set; }
#pragma warning restore CS0108

        /// <summary>
        /// Gets or sets the PeDokuartNr.
        /// </summary>
        [ListInfo(Visible = false)]
        #pragma warning disable CS0108
        int? PeDokuartNr { get; set; }
#pragma warning restore CS0108

        /// <summary>
        /// Gets or sets the PeDokuartBez.
        /// </summary>
        [ListInfo(Visible = false)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "PE_DOKUART_BEZ")]
        #pragma warning disable CS0108
        string PeDokuartBez { get; set; }
#pragma warning restore CS0108

        /// <summary>
        /// Gets or sets the PeAbsenderBez.
        /// </summary>
        [ListInfo(Visible = false)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "PE_ABSENDER_BEZ")]
        #pragma warning disable CS0108
        string PeAbsenderBez { get; set; }
#pragma warning restore CS0108

        /// <summary>
        /// Gets or sets the PaDokuartNr.
        /// </summary>
        [ListInfo(Visible = false)]
        #pragma warning disable CS0108
        int? PaDokuartNr { get; set; }
#pragma warning restore CS0108

        /// <summary>
        /// Gets or sets the PaDokuartBez.
        /// </summary>
        [ListInfo(Visible = false)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "PA_DOKUART_BEZ")]
        #pragma warning disable CS0108
        string PaDokuartBez { get; set; }
#pragma warning restore CS0108

        /// <summary>
        /// Gets or sets the PaEmpfaengerBez.
        /// </summary>
        [ListInfo(Visible = false)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "PA_EMPFAENGER_BEZ")]
        #pragma warning disable CS0108
        string PaEmpfaengerBez { get; set; }
#pragma warning restore CS0108

        /// <summary>
        /// Gets or sets the PaStatus.
        /// </summary>
        [ListInfo(Visible = false)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "PA_STATUS")]
        #pragma warning disable CS0108
        bool? PaStatus { get; set; }
#pragma warning restore CS0108

        /// <summary>
        /// Gets or sets the PeStatus.
        /// </summary>
        [ListInfo(Visible = false)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "PE_STATUS")]
        #pragma warning disable CS0108
        bool? PeStatus { get; set; }
#pragma warning restore CS0108

        /// <summary>
        /// Gets or sets the Sysindexstate.
        /// </summary>
        [ListInfo(Visible = false)]
        #pragma warning disable CS0108
        int Sysindexstate { get; set; }
#pragma warning restore CS0108

        /// <summary>
        /// Gets or sets the WiBez.
        /// </summary>
        [ListInfo(Visible = false)]
        #pragma warning disable CS0108
        string WiBez { get; set; }
#pragma warning restore CS0108

        #endregion

        #region Hidden Properties

        /// <summary>
        /// Gets or sets the Formatregel.
        /// </summary>
        [ListInfo(Visible = false)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "FORMATREGEL")]
        #pragma warning disable CS0108
        string Formatregel { get; set; }
#pragma warning restore CS0108

        /// <summary>
        /// Gets or sets the HandakteCheck.
        /// </summary>
        [ListInfo(Visible = false)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "HANDAKTE_CHECK")]
        #pragma warning disable CS0108
        bool? HandakteCheck { get; set; }
#pragma warning restore CS0108

        /// <summary>
        /// Gets or sets the Sysrowid.
        /// </summary>
        [ListInfo(Visible = false)]
        #pragma warning disable CS0108
        string Sysrowid { get; set; }
#pragma warning restore CS0108

        /// <summary>
        /// Gets or sets Sysmodifyuser.
        /// </summary>
        [ListInfo(Visible = false)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "SYSMODIFYUSER")]
        #pragma warning disable CS0108
        string Sysmodifyuser { get; set; }
#pragma warning restore CS0108

        /// <summary>
        /// Gets or sets the Systimestamp.
        /// </summary>
        [ListInfo(Visible = false)]
        [Localization(@"PeldeRel.Configuration.Resources.Default", ResourceEntry = "SYSTIMESTAMP")]
        #pragma warning disable CS0108
        DateTime Systimestamp { get; set; }
#pragma warning restore CS0108

        /// <summary>
        /// Gets or sets IsNew.
        /// </summary>
        [ListInfo(Visible = false)]
        #pragma warning disable CS0108
        bool IsNew { get; set; }
#pragma warning restore CS0108

        #endregion

        /// <summary>
        /// Fehler stays hidden as it is in IBetreff. Like every redeclaration it must keep the
        /// inherited type and accessors, or a single class property can no longer implement both
        /// interfaces implicitly.
        /// </summary>
        [ListInfo(Visible = false)]
        #pragma warning disable CS0108
        string Fehler { get; set; }
#pragma warning restore CS0108
    }
}

/*
 * Defines the trace codes the settings tool records when it switches between its screens or runs a
 * screen's action, with one static OPCode for each. All of them are created together when the
 * class is first used. Every code shares the domain, the constant 9, the tool's component and the
 * WorkFlow module, and carries its own number from 1 to 30 with no gaps. Parallel actions on the
 * Dokumentstatus and Belegstatus screens keep separate numbers, such as rename at 19 and 23, so a
 * trace shows which screen it came from.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;

namespace PeldeRel.Configuration.Interface.OpCodes
{
    /// <summary>
    /// Konfiguration Tool Workflow Element of the Operation Manual
    /// </summary>
    public sealed class KonfigToolWorkflowModule : DmsKonfigToolModule
    {
        /// <summary>
        /// Const, so Create already sees WorkFlow when the static fields are initialized. A static
        /// readonly field declared after them would still hold its default of 0 at that point,
        /// since static fields initialize in the order written. Module 2 is what keeps these codes
        /// apart from the data module's codes, which reuse the numbers 1 to 4.
        /// </summary>
        private const Module MODULE = Module.WorkFlow;

        /// <summary>
        /// Define a new smaller component operation recorder entry within the workflow module.

        /// </summary>
        /// <param name="code">Unique debug code.</param> 
        /// <param name="tags">OPTIONAL. Additional tags.</param> 

        private static OPCode Create(int code, OPCodeTags tags = default(OPCodeTags))
        {
            // Works like the data module's Create, only with module 2. For example, MainWorkItem =
            // Create(7) gives DMS, 9, the Konfigurationswerkzeug component, module 2, code 7 and
            // default tags, since none of these fields pass tags. A new screen code should take
            // 31. Reusing a number would give two screens the same trace code, because the other
            // parts never vary within this class.
            return new OPCode(
                OPDomain.DMS,
                9,
                (int)COMPONENT,
                (int)MODULE,
                code,
                tags);
        }

        /// <summary>
        /// Wechseln zu ‚Löschen‘
        /// </summary>
        public static readonly OPCode AblagestrukturDeleteWorkItem = Create(1);

        /// <summary>
        /// Wechseln zu 'Neuer Bereich''
        /// </summary>
        public static readonly OPCode AblagestrukturNewEditBereichWorkItem = Create(2);

        /// <summary>
        /// Wechseln zu 'Neuer Ordner'
        /// </summary>
        public static readonly OPCode AblagestrukturNewEditOrdnerWorkItem = Create(3);

        /// <summary>
        /// Wechseln zu 'Neuer Registerknoten'
        /// </summary>
        public static readonly OPCode AblagestrukturNewEditRegisterWorkItem = Create(4);

        /// <summary>
        /// Wechseln zu 'Neuer Ablagestruktur'
        /// </summary>
        public static readonly OPCode AblagestrukturWorkItem = Create(5);

        /// <summary>
        /// Wechseln zu 'Inhalt'
        /// </summary>
        public static readonly OPCode ContentWorkItem = Create(6);

        /// <summary>
        /// Wechseln zu ‚Konfigurationswerkzeug‘
        /// </summary>
        public static readonly OPCode MainWorkItem = Create(7);

        /// <summary>
        /// Wechseln zu ‚Allgemeine Einstellungen‘
        /// </summary>
        public static readonly OPCode SettingsWorkItem = Create(8);

        /// <summary>
        /// Wechseln zu ‚Neuer Stempelmap‘, Wechseln zu ‚Neuer Stempel‘
        /// </summary>
        public static readonly OPCode StempelverwaltungNewEditWorkItem = Create(9);

        /// <summary>
        /// Wechseln zu ‚Stempelverwaltung‘
        /// </summary>
        public static readonly OPCode StempelverwaltungWorkItem = Create(10);

        /// <summary>
        /// Wechseln zu ‚Neue Schlagwort‘, Wechseln zu ‚Neuer Wert‘
        /// </summary>
        public static readonly OPCode VerschlagwortungskniggeNewEditWorkItem = Create(11);

        /// <summary>
        /// Wechseln zu ‚Schlagwortverwaltung‘
        /// </summary>
        public static readonly OPCode VerschlagwortungskniggeWorkItem = Create(12);

        /// <summary>
        /// Prüfung/CheckDlg
        /// </summary>
        public static readonly OPCode VerschlagwortungskniggeCheckWorkItem = Create(13);

        /// <summary>
        /// Wechseln zu ‚Dokumenten in Bearbeitung‘
        /// </summary>
        public static readonly OPCode DapAusgecheckteDokumenteWorkItem = Create(14);

        /// <summary>
        /// Laden Daten
        /// </summary>
        public static readonly OPCode DokumentstatusWorkItem = Create(15);

        /// <summary>
        /// Wechseln zu ‚Neuer Dokumentstatus‘
        /// </summary>
        public static readonly OPCode DokumentstatusNewEntryWorkItem = Create(16);

        /// <summary>
        /// Laden Daten
        /// </summary>
        public static readonly OPCode BelegstatusWorkItem = Create(17);

        /// <summary>
        /// Wechseln zu ‚Neuer Dokumentstatus‘
        /// </summary>
        public static readonly OPCode BelegstatusNewEntryWorkItem = Create(18);

        /// <summary>
        /// Ändern ERP-Namen
        /// </summary>
        public static readonly OPCode DokumentstatusRenameWorkItem = Create(19);

        /// <summary>
        /// Löschen
        /// </summary>
        public static readonly OPCode DokumentstatusDeleteWorkItem = Create(20);

        /// <summary>
        /// Im Filter auswählen
        /// </summary>
        public static readonly OPCode DokumentstatusFilterUpdateWorkItem = Create(21);

        /// <summary>
        /// Fehlerliste
        /// </summary>
        public static readonly OPCode DokumentstatusChangesFailWorkItem = Create(22);

        /// <summary>
        /// Ändern ERP-Namen
        /// </summary>
        public static readonly OPCode BelegstatusRenameWorkItem = Create(23);

        /// <summary>
        /// Löschen
        /// </summary>
        public static readonly OPCode BelegstatusDeleteWorkItem = Create(24);

        /// <summary>
        /// Fehlerliste
        /// </summary>
        public static readonly OPCode BelegstatusChangesFailWorkItem = Create(25);

        /// <summary>
        /// Im Filter auswählen
        /// </summary>
        public static readonly OPCode BelegstatusFilterUpdateWorkItem = Create(26);

        /// <summary>
        /// KonfigDMS_NEU5_03 - Standardbereich für Schaltflächen
        /// </summary>
        public static readonly OPCode OfficeIntegrationStandardWorkItem = Create(27);

        /// <summary>
        /// KonfigDMS_NEU5_03 - Neues Profil (Standard) anlegen
        /// </summary>
        public static readonly OPCode OfficeIntegrationStandardNewProfileWorkItem = Create(28);

        /// <summary>
        /// KonfigDMS_NEU5_05 - Feldverknüpfungen
        /// </summary>
        public static readonly OPCode OfficeIntegrationFieldMappingWorkItem = Create(29);

        /// <summary>
        /// KonfigDMS_NEU5_06 -  Zugriffsrechte
        /// </summary>
        public static readonly OPCode OfficeIntegrationAccessWorkItem = Create(30);

    }
}

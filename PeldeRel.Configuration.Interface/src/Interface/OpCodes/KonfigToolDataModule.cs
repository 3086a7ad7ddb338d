/*
 * Defines the trace codes the settings tool records for data-related work, each a static OPCode
 * built once when the class is first used. All four share the domain, the constant 9, the tool's
 * component and the Data module. They differ only in their code number, 1 to 4.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;

namespace PeldeRel.Configuration.Interface.OpCodes
{
    /// <summary>
    /// Konfiguration Tool Data Element of the Operation Manual
    /// </summary>
    public sealed class KonfigToolDataModule : DmsKonfigToolModule
    {
        /// <summary>
        /// Const, so it is already set when the static fields below call Create; it places these
        /// codes in module 1.
        /// </summary>
        private const Module MODULE = Module.Data;

        /// <summary>
        /// Define a new smaller component operation recorder entry within the data module.

        /// </summary>
        /// <param name="code">Unique debug code.</param> 
        /// <param name="tags">OPTIONAL. Additional tags.</param> 

        private static OPCode Create(int code, OPCodeTags tags = default(OPCodeTags))
        {
            // Combines the fixed parts with the given code. For example, ArpManager = Create(1)
            // gives DMS, 9, the Konfigurationswerkzeug component, module 1, code 1 and default
            // tags. A new code must take an unused number, 5 next, since only the code separates
            // entries within this module.
            return new OPCode(
                OPDomain.DMS,
                9,
                (int)COMPONENT,
                (int)MODULE,
                code,
                tags);
        }

        /// <summary>
        /// A <see cref="Torderel.PeldeRel.Engine.DataManagers.SaperionDataManager.CommandManager"/> delegated an
        /// MITARBEITER related Command to the <see cref="Torderel.PeldeRel.Engine.DataManagers.ArpDataManager.ArpDataSet.MITARBEITER"/>.
        /// </summary>
        public static readonly OPCode ArpManager = Create(1);

        /// <summary>
        /// A <see cref="Torderel.PeldeRel.Engine.DataManagers.SaperionDataManager.CommandManager"/> delegated a DMSDATEN
        /// related Command to the <see cref="Torderel.PeldeRel.Engine.DataManagers.DmsDataManager.DmsDataSet.DMSDATEN"/>.
        /// </summary>
        public static readonly OPCode DmsDataManager = Create(2);

        /// <summary>
        /// A <see cref="Torderel.PeldeRel.Engine.DataManagers.SaperionDataManager.CommandManager"/> delegated a BLGSTATUS
        /// related Command to the <see cref="Torderel.PeldeRel.Engine.DataManagers.SaperionDataManager.SaperionAccessController"/>.
        /// </summary>
        public static readonly OPCode SaperionAccessController = Create(3);

        /// <summary>
        /// A <see cref="Torderel.PeldeRel.Engine.DataManagers.SaperionDataManager.CommandManager"/> delegated a SAPERION.DLL, DPDVASD.DLL, SAPERION.DLL,
        /// GwVwFile.DLL, ISA.DLL, ISA50.dll, HSDAB.dll
        /// related Command to the <see cref="Torderel.PeldeRel.Engine.DataManagers.OfficeIntegrationController.LoggingWhistleblowerClient"/>.
        /// </summary>
        public static readonly OPCode OfficeIntegrationService = Create(4);
    }
}

/*
 * Declares the trace opcodes for the add-in's host lifecycle, ribbon buttons, tracing setup and
 * exception-handler setup and teardown. Each opcode is a static readonly OPCode field, built once
 * during the type's static initialization by the private Create helper. Create fixes the domain,
 * the two numeric components and this class's module, so each field supplies only its own code
 * number and keeps the default tags. Codes 1 to 21 describe the generic host path and codes 30 to
 * 53 the Outlook path, where most generic events appear again under an Outlook-prefixed name. The
 * class carries no instance state, and its fields never change after initialization.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

using static Torderel.PeldeRel.AppComponents.Interfaces.OpCodes.OfficeIntegrationComponent;
using static Torderel.Framework.Diagnostics.RealTimeTracing.OPCodeTags;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes
{
    /// <summary>
    ///     Opcodes implemented in the <c>Torderel.PeldeRel.OI.AddIn.OfficeAdapters</c> project.
    /// </summary>
    public sealed class AddInModule : OfficeIntegrationComponent
    {
        /// <summary>
        /// MODULE is the only argument of Create that differs from ExceptionHandlingModule, which
        /// passes the same domain and the same 9 and 23. Both classes reuse small code numbers such
        /// as 1 to 8, so this module part of the value described below is what keeps OnConnection
        /// (code 1) here apart from IniInitializeExceptionHandling (code 1) there. Being const, it
        /// is substituted at compile time, so every static field initializer calling Create sees
        /// the module regardless of field order.
        /// </summary>
        private const Module MODULE = Module.OfflineOffice;

        // value = domain + component + module + reserve + code + tags
        // domain can be given as OPDomain:Module or directly as number:number
        static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None) => new OPCode(OPDomain.Module, 9, 23, (int)MODULE, code, tags);

        /// <summary>
        ///     Called by OfficeIntegration when the add-in loads (with current atId).
        /// </summary>
        public static readonly OPCode OnConnection = Create(1);

        /// <summary>
        ///     Called by OfficeIntegration when the add-in is unloaded (with old atId).
        /// </summary>
        public static readonly OPCode OnDisconnection = Create(2);

        /// <summary>
        ///     Called by OfficeIntegration from somewhere (with old atId).
        /// </summary>
        public static readonly OPCode GetApplicationAdapter = Create(3);

        /// <summary>
        ///     Called by OfficeIntegration when an add-in has been loaded or unloaded (with current atId).
        /// </summary>
        public static readonly OPCode OnAddInsUpdate = Create(4);

        /// <summary>
        ///     Called by OfficeIntegration when all add-ins have been loaded (with current atId).
        /// </summary>
        public static readonly OPCode OnStartupComplete = Create(5);

        /// <summary>
        ///     Called by OfficeIntegration when the host is about to be shut down (with current atId)? Does that even work?
        /// </summary>
        public static readonly OPCode OnBeginShutdown = Create(6);

        /// <summary>
        ///     Called by OfficeIntegration (with old atId); probably equivalent to <see cref="OnStartupComplete"/>.
        /// </summary>
        public static readonly OPCode CallBackOnLoad = Create(7);

        /// <summary>
        ///     Called by OfficeIntegration to obtain custom UI from an add-in (with current atId).
        /// </summary>
        public static readonly OPCode GetCustomUi = Create(8);

        /// <summary>
        ///     Called in a separate thread when the add-ins RibbonButton is <c>Archive</c> (with current atId).
        /// </summary>
        public static readonly OPCode Query = Create(9);

        /// <summary>
        ///     Called by OfficeIntegration (with old atId) when the add-ins RibbonButton "CD" is clicked.
        /// </summary>
        public static readonly OPCode Archive = Create(10);

        /// <summary>
        ///     Called by OfficeIntegration (with old atId) when the add-ins RibbonButton "New" is clicked.
        /// </summary>
        public static readonly OPCode ArchiveNew = Create(11);

        /// <summary>
        ///     Called by OfficeIntegration (with old atId) when the add-ins RibbonButton "DB" is clicked.
        /// </summary>
        public static readonly OPCode AddToDoc = Create(12);

        /// <summary>
        ///     Called by OfficeIntegration when the add-ins RibbonButton "ToApp" is clicked.
        /// </summary>
        public static readonly OPCode InsertLink = Create(13);

        /// <summary>
        ///     Called by OfficeIntegration when the add-ins RibbonButton "NAPS" is clicked.
        /// </summary>
        public static readonly OPCode Nar = Create(14);

        /// <summary>
        ///     Called by OfficeIntegration to get a setup string from an add-in (with current atId).
        /// </summary>
        public static readonly OPCode StartUpString = Create(15);

        /// <summary>
        ///     Called by OfficeIntegration to get the SuperTips for an add-in's Ribbon buttons (with current atId).
        /// </summary>
        public static readonly OPCode GetSuperTip = Create(16);

        /// <summary>
        ///     Called by <see cref="EntryPoint.Connect(object)"/> (with current atId).
        /// </summary>
        public static readonly OPCode Connect = Create(17);

        /// <summary>
        ///     Called by OfficeIntegration to get a Ribbon image.
        /// </summary>
        public static readonly OPCode LoadImage = Create(18);

        /// <summary>
        ///     Called in <see cref="EntryPoint.Connect"/>; tags the tracing.
        /// </summary>
        public static readonly OPCode InitializeTracing = Create(19);

        /// <summary>
        ///     Called in <see cref="EntryPoint.Connect"/> and <see cref="EntryPoint.Disconnect"/>; handles exceptions.
        /// </summary>
        public static readonly OPCode InitializeExceptionHandlers = Create(20);

        /// <summary>
        ///     Called in <see cref="EntryPoint.Connect"/> and <see cref="EntryPoint.Disconnect"/>; handles exceptions.
        /// </summary>
        public static readonly OPCode TerminateExceptionHandlers = Create(21);

        /// <summary>
        ///     Called by OfficeIntegration when any add-in is loaded in Outlook – even if it's not ours!
        ///     In Office applications or the Addins.com application, <see cref="OnConnection"/> is called but
        ///     <see cref="Connect"/> is not.
        /// </summary>
        public static readonly OPCode OutlookConnect = Create(30);

        /// <summary>
        ///     Called in <see cref="EntryPoint.Connect"/>; handles exceptions.
        /// </summary>
        public static readonly OPCode OutlookInitializeExceptionHandlers = Create(31);

        /// <summary>
        ///     Called in <see cref="EntryPoint.Connect"/> and <see cref="EntryPoint.Disconnect"/>; handles exceptions.
        /// </summary>
        public static readonly OPCode OutlookTerminateExceptionHandlers = Create(32);

        /// <summary>
        ///     Called by OfficeIntegration when the add-in loads (with current atId).
        /// </summary>
        public static readonly OPCode OutlookOnConnection = Create(33);

        /// <summary>
        ///     Called by OfficeIntegration when the add-in is unloaded (with old atId).
        /// </summary>
        public static readonly OPCode OutlookOnDisconnection = Create(34);

        /// <summary>
        ///     Called by OfficeIntegration when an add-in has been loaded or unloaded (with current atId).
        /// </summary>
        public static readonly OPCode OutlookOnAddInsUpdate = Create(35);

        /// <summary>
        ///     Called by OfficeIntegration when all add-ins have been loaded (with current atId).
        /// </summary>
        public static readonly OPCode OutlookOnStartupComplete = Create(36);

        /// <summary>
        ///     Called by OfficeIntegration when the host is about to be shut down (with current atId)? Does that even work?
        /// </summary>
        public static readonly OPCode OutlookOnBeginShutdown = Create(37);

        /// <summary>
        ///     Called by OfficeIntegration (with old atId) to get the current Ribbon UI.
        /// </summary>
        public static readonly OPCode OutlookGetCustomUi = Create(38);

        /// <summary>
        ///     Called by OfficeIntegration (with old atId); probably equivalent to <see cref="OnStartupComplete"/>.
        /// </summary>
        public static readonly OPCode OutlookCallBackOnLoad = Create(39);

        /// <summary>
        ///     Called by OfficeIntegration to get the SuperTips for an add-in's Ribbon buttons (with current atId).
        /// </summary>
        public static readonly OPCode OutlookGetSuperTip = Create(40);

        /// <summary>
        ///     Called by OfficeIntegration from somewhere (with old atId).
        /// </summary>
        public static readonly OPCode OutlookGetApplicationAdapter = Create(41);

        /// <summary>
        ///     Called by OfficeIntegration (with current atId) to get the startup string.
        /// </summary>
        public static readonly OPCode OutlookStartUpString = Create(42);

        /// <summary>
        ///     Called in <see cref="EntryPoint.Connect"/>; tags the tracing.
        /// </summary>
        public static readonly OPCode OutlookInitializeTracing = Create(43);

        /// <summary>
        ///     Called by OfficeIntegration to get a Ribbon image (with current atId).
        /// </summary>
        public static readonly OPCode OutlookLoadImage = Create(44);

        /// <summary>
        ///     Called in a separate thread when the add-ins RibbonButton is <c>Archive</c> (with current atId).
        /// </summary>
        public static readonly OPCode OutlookQuery = Create(45);

        /// <summary>
        ///     Called by OfficeIntegration (with old atId) when the add-ins RibbonButton "CD" is clicked.
        /// </summary>
        public static readonly OPCode OutlookArchive = Create(46);

        /// <summary>
        ///     Called by OfficeIntegration (with old atId) when the add-ins RibbonButton "New" is clicked.
        /// </summary>
        public static readonly OPCode OutlookArchiveNew = Create(47);

        /// <summary>
        ///     Called by OfficeIntegration (with old atId) when the add-ins RibbonButton "DB" is clicked.
        /// </summary>
        public static readonly OPCode OutlookAddToDoc = Create(48);

        /// <summary>
        ///     Called by OfficeIntegration (with old atId) when the add-ins RibbonButton "DB" is clicked.
        /// </summary>
        public static readonly OPCode OutlookAddToDocFromExpl = Create(49);

        /// <summary>
        /// Codes 50 to 53 have no documentation and directly follow the Outlook block. Like every
        /// field here, this one calls Create with one argument, so its tags fall back to
        /// OPCodeTags.None. A field that needs tags must pass them as the second argument. Create
        /// does not check for repeated codes, so uniqueness within this class rests entirely on the
        /// hand-picked numbers. Reusing 50 would give two fields identical arguments to the OPCode
        /// constructor.
        /// </summary>
        public static readonly OPCode OutlookOnActionTb = Create(50);

        /// <summary>
        /// The Outlook codes are not a fixed offset from their generic counterparts. OnConnection 1
        /// becomes OutlookOnConnection 33 (+32), but OnAddInsUpdate 4 becomes 35 (+31) and
        /// GetCustomUi 8 becomes 38 (+30). A code therefore cannot be computed from its counterpart
        /// and has to be looked up by field name.
        /// </summary>
        public static readonly OPCode OutlookGetLabelTb = Create(51);

        /// <summary>
        /// OutlookArchiveFromExpl takes 52 rather than a slot next to OutlookArchive at 46, whereas
        /// OutlookAddToDocFromExpl at 49 sits directly beside OutlookAddToDoc at 48. Related names
        /// are therefore not reliably grouped by number, and a code should be found by its field
        /// name rather than by its neighbours.
        /// </summary>
        public static readonly OPCode OutlookArchiveFromExpl = Create(52);

        /// <summary>
        /// Code 53 is the highest number in this class, and 22 to 29 are assigned to no field. A
        /// new opcode must take a number outside 1 to 21 and 30 to 53 to stay distinct. Without
        /// tags, two fields with equal codes would pass identical arguments to OPCode and could not
        /// be told apart in a trace.
        /// </summary>
        public static readonly OPCode OutlookInsert = Create(53);
    }
}

/*
 * Tracing codes for DibuBuchenWorkItem. Each one is built by Create from fixed leading values, the
 * DibuBuchenWorkItem module and its own code number.
 */
using Torderel.DmsBase.OpCodes;

using OPDomain = Torderel.Framework.Diagnostics.RealTimeTracing.OPDomain;
using OPCode = Torderel.Framework.Diagnostics.RealTimeTracing.OPCode;
using OPCodeTags = Torderel.Framework.Diagnostics.RealTimeTracing.OPCodeTags;

namespace PeldeRel.PlugIn.Dibu.Workflow.OpCodes
{
    public sealed class DibuBuchenWorkItemOpCodes :
    DibuComponent
    {
        /// <summary>
        /// As a constant it is available while the static fields below are initialized. Changing it
        /// moves every code in this class to another module.
        /// </summary>
        const Module MODULE = Module.DibuBuchenWorkItem;

        /// <summary>
        /// Tags default to OPCodeTags.Default, and no field here passes other tags.
        /// </summary>
        static OPCode Create( int code, OPCodeTags tags = OPCodeTags.Default )
        {
            return new OPCode( (OPDomain) 15, (int) APPLICATION, (int) COMPONENT, (int) MODULE, code, tags );
        }

        /// <summary>
        /// Codes run from 1 to 20 with no gaps or repeats. A new entry takes 21 so that existing
        /// traces keep their meaning.
        /// </summary>
        public static readonly OPCode Constructor = Create( code : 1 );
        public static readonly OPCode OnRunStarted = Create( code : 2 );
        public static readonly OPCode OnTerminating = Create( code : 3 );
        public static readonly OPCode SetGebuchtKennzeichen = Create( code : 4 );
        public static readonly OPCode Navigate = Create( code : 5 );
        public static readonly OPCode RaiseDocumentDoubleClicked = Create( code : 6 );
        public static readonly OPCode RaiseBelegstapelBuchenChanged = Create( code : 7 );
        public static readonly OPCode RaiseMitBuchungVerbindenClicked = Create( code : 8 );
        public static readonly OPCode RaiseAlsGebuchtMarkierenClicked = Create( code : 9 );
        public static readonly OPCode RaiseSelectedDocumentChanged = Create( code : 10 );
        /// <summary>
        /// Code 11 here, while the import class uses 3 for its ShowSettingsDialog. The module value
        /// keeps the two apart.
        /// </summary>
        public static readonly OPCode ShowSettingsDialog = Create( code : 11 );
        public static readonly OPCode RaiseNextPageRequested = Create( code : 12 );
        public static readonly OPCode RaisePreviousPageRequested = Create( code : 13 );
        public static readonly OPCode CreateSmartPartUebersicht = Create( code : 14 );
        public static readonly OPCode DocumentListOnDoubleClicked = Create( code : 15 );
        public static readonly OPCode DocumentListOnSelectionChanged = Create( code : 16 );
        public static readonly OPCode CreateSmartPartDetail = Create( code : 17 );
        public static readonly OPCode ShowList = Create( code : 18 );
        public static readonly OPCode BelegstapelBuchen = Create( code : 19 );
        public static readonly OPCode OnActivated = Create( code : 20 );
    }
}

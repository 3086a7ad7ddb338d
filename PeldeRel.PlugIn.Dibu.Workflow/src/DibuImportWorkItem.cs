/*
 * Checks an index path and a settings string, then reads the entries the index names through an
 * IImportDataReader. It orders those entries by the creation date of each one's first file and
 * hands them, with the settings, to DocumentManagement.ImportDocuments. The reader is resolved
 * from Services only on first use. Each public method runs inside a recorder scope tagged with its
 * own DibuImportWorkItemOpCodes value.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces;

using Torderel.Framework.Diagnostics;
using Torderel.Framework.WorkItemModel;

using PeldeRel.PlugIn.Dibu.Workflow.OpCodes;
using DmsRecorder = Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.DmsRecorder;
using IRecorderScope = Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.IRecorderScope;
using Reasons = Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.Reasons;

using IIrwDibuInterface = Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface.IDibuImport;
using Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface;

namespace PeldeRel.PlugIn.Dibu.Workflow
{
    [WorkItem( "Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface.Import.DDMS" )]
    public sealed class DibuImportWorkItem :
    DibuWorkItem,
    IIrwDibuInterface
    {
        /// <summary>
        /// The constructor does not look up the service; the lookup happens on the first read of
        /// ImportDataReader. Lazy's default mode makes that first resolution thread-safe and caches
        /// the result.
        /// </summary>
        readonly Lazy<IImportDataReader> importDataReader;

        public DibuImportWorkItem( )
        {
            using( DmsRecorder.RecordScope( Reasons.Call, DibuImportWorkItemOpCodes.Constructor ) )
            {
                importDataReader = new Lazy<IImportDataReader>( ( ) => Services.Get<IImportDataReader>( true ) );
            }
        }

        IImportDataReader ImportDataReader
        {
            get
            {
                return importDataReader.Value;
            }
        }

        /// <summary>
        /// Checks run in this order: empty path, empty settings, then file existence. A missing
        /// file is therefore only reported once both arguments are non-empty. Every exception,
        /// these DibuExceptions included, is recorded under the Import opcode and rethrown with its
        /// original stack trace.
        /// </summary>
        public void Import( string indexPath, string settings )
        {
            using( IRecorderScope recorder = DmsRecorder.RecordScope( Reasons.Call, DibuImportWorkItemOpCodes.Import ) )
            {
                try
                {
                    // These values are logged before validation, so the trace shows them even when
                    // a check below rejects them.
                    recorder.RecordInformation( "Path: {0}", indexPath );
                    recorder.RecordInformation( "Settings: {0}", settings );

                    if( string.IsNullOrEmpty( indexPath ) )
                    {
                        throw new DibuException( "Kein Quellpfad für den Import vorhanden" );
                    }

                    if( string.IsNullOrEmpty( settings ) )
                    {
                        throw new DibuException( "Keine Einstellungen für den Import vorhanden" );
                    }

                    if( !File.Exists( indexPath ) )
                    {
                        throw new DibuException( "Quellpfad nicht gefunden: " + indexPath );
                    }

                    IEnumerable<DibuImportData> importData = ImportDataReader.ReadImportData( indexPath );
                    IEnumerable<DibuImportData> importDataSorted = SortImportData( importData );
                    DocumentManagement.ImportDocuments( settings, importDataSorted );
                }
                catch( Exception exc )
                {
                    DmsRecorder.RecordError( DibuImportWorkItemOpCodes.Import, exc );
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns a deferred, stable ordering. The recorder scope closes before any element is
        /// compared, equal dates keep the reader's order, and each enumeration of the result sorts
        /// again.
        /// </summary>
        static IEnumerable<DibuImportData> SortImportData( IEnumerable<DibuImportData> importData )
        {
            using( DmsRecorder.RecordScope( Reasons.Call, DibuImportWorkItemOpCodes.SortImportData ) )
            {
                return importData.OrderBy( GetDateTimeOfFirstFile );
            }
        }

        /// <summary>
        /// Sort key for one entry: the date of the first file in Files order, not of the earliest
        /// file. A null entry, null Files or an empty list gives null, and null sorts before every
        /// date. For example, A (10:00), B (no files) and C (09:00) come out as B, C, A.
        /// </summary>
        static DateTime? GetDateTimeOfFirstFile( DibuImportData dibuImportData )
        {
            if( dibuImportData == null )
            {
                return null;
            }

            if( dibuImportData.Files == null )
            {
                return null;
            }

            DibuFileInfo fileInfo = dibuImportData.Files.FirstOrDefault( );

            if( fileInfo == null )
            {
                return null;
            }

            return fileInfo.Erstelldatum;
        }

        public void ShowSettingsDialog( )
        {
            using( DmsRecorder.RecordScope( Reasons.Call, DibuImportWorkItemOpCodes.ShowSettingsDialog ) )
            {
                DocumentManagement.ShowSettingsDialog( DibuSettingsType.Import );
            }
        }

        /// <summary>
        /// Guard rejects a null context before the stored import settings are looked up by its
        /// ZmsdNumber. The string found is also recorded as the scope's return value.
        /// </summary>
        public string GetSettings( ContextData context )
        {
            using( IRecorderScope recorder = DmsRecorder.RecordScope( Reasons.Call, DibuImportWorkItemOpCodes.GetSettings ) )
            {
                Guard.ArgumentNotNull( context, "context" );
                string result = DocumentManagement.GetImportSettingsData( context.ZmsdNumber );
                recorder.SetScopeReturnValue( result );
                return result;
            }
        }
    }
}

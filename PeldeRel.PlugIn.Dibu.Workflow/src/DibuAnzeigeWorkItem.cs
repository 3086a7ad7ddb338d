/*
 * Display work item for a receipt, registered under the display interface key. It checks whether a
 * document exists and stores a document's converted viewer data in State under a fixed key. The
 * first read of BelegDetail creates the detail smart part, and later reads return the same one.
 * Every operation goes through DocumentManagement, which the base class sets in OnRunStarted, so
 * these calls work only after the run has started. On termination the detail smart part, if it was
 * created, is removed again.
 */
using System.ComponentModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface;

namespace PeldeRel.PlugIn.Dibu.Workflow
{
    [WorkItem("Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface.Anzeige.DDMS")]
    public sealed class DibuAnzeigeWorkItem : DibuWorkItem, IDibuAnzeige
    {
        private readonly ISmartPartManager smartPartManager;
        /// <summary>
        /// Cached detail smart part; null until BelegDetail is first read.
        /// </summary>
        private ISmartPart runningSmartPart;
        
        public DibuAnzeigeWorkItem([ServiceDependency(Required = true)] ISmartPartManager smartPartManager)
        {
            using (DmsRecorder.RecordScope(OpCodes.DibuAnzeigeWorkItemOpCodes.Constructor))
            {
                this.smartPartManager = smartPartManager;
            }
        }

        protected override void OnTerminating(CancelEventArgs args)
        {
            using (DmsRecorder.RecordScope(OpCodes.DibuAnzeigeWorkItemOpCodes.OnTerminating))
            {
                base.OnTerminating(args);
                // Nothing to remove if BelegDetail was never read.
                if (runningSmartPart != null)
                {
                    smartPartManager.RemoveSmartPart(runningSmartPart, this);
                }
            }
        }

        #region IDibuAnzeige

        public ISmartPart BelegDetail
        {
            // Creates the smart part on the first read only; repeated reads reuse the cached
            // instance.
            get { return runningSmartPart ?? (runningSmartPart = CreateSmartPartDetail()); }
        }

        public bool? DocumentExists(string docID)
        {
            using (var scope = DmsRecorder.RecordScope(OpCodes.DibuAnzeigeWorkItemOpCodes.DocumentExists, docID))
            {
                // A null or empty ID returns false without querying document management and
                // records a warning.
                if (string.IsNullOrEmpty(docID))
                {
                    DmsRecorder.RecordWarning(OpCodes.DibuAnzeigeWorkItemOpCodes.DocumentExists, null, "Empty ID");
                    scope.SetScopeReturnValue(false);
                    return false;
                }

                // The nullable result from document management is passed through unchanged,
                // including null.
                var result = DocumentManagement.ExistsDocument(docID);
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        /// <summary>
        /// Legt die Viewerdaten des Belegs im State ab.
        /// </summary>
        /// <param name="documentID">Document-ID</param>
        public void ShowBeleg(string documentID)
        {
            using (DmsRecorder.RecordScope(OpCodes.DibuAnzeigeWorkItemOpCodes.ShowBeleg, documentID))
            {
                // documentID is not checked here, unlike in DocumentExists.
                var indexData = DocumentManagement.GetIndexData(documentID);
                // Each call replaces any viewer data stored earlier under this key.
                State["PeldeRel.Dibu.ViewerData"] = IndexDataConverter.ConvertToViewerData(indexData);
            }
        }

        #endregion

        private ISmartPart CreateSmartPartDetail()
        {
            // SmartPart- UserControl anzeigen
            using (DmsRecorder.RecordScope(OpCodes.DibuAnzeigeWorkItemOpCodes.CreateSmartPartDetail))
            {
                // Creates the smart part with this work item as its owner, the same owner
                // OnTerminating passes when removing it.
                return smartPartManager.AddNewSmartPart(null, "PeldeRel.Dibu.BelegDetail", this);
            }
        }
    }
}

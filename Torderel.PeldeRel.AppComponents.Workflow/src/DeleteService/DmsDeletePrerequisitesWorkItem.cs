/*
 * Checks before a delete run that the request holds documents and asks the user whether to work
 * only on the selected ones. QueryDocumentList calls ExistsDocuments first, and calls
 * SelectDocumentList only if that passes. SelectDocumentList shows a question and writes the
 * answer into requestData.UseOnlySelected for later steps. A false return means the run should not
 * go on; on every false path either a message was shown or the user answered Cancel.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.DocumentActions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.AppComponents.Workflow.Microparts;
using Torderel.Framework.Messages;
using Torderel.Framework.WorkItemModel;
using System;

namespace Torderel.PeldeRel.AppComponents.Workflow.DeleteService
{
    /// <summary>
    /// Workitem dient dazu Voraussetzungen für Löschprozess zu prüfen.
    /// </summary>
    [WorkItem("Torderel.PeldeRel.AppComponents.DocumentActions.DeletePrerequisitesWorkitem")]

    public sealed class DmsDeletePrerequisitesWorkItem :
        DmsBaseMicropartWorkItem,
        IDmsPrerequisitesBaseWorkItem
    {
        #region public bool QueryDocumentList(Torderel.PeldeRel.Shared.Interfaces.MultiIndexRequestData requestData)
        /// <summary>
        /// Methode prüft Voraussetzungen für den Löschprozess.
        /// </summary>
        /// <param name="requestData"><see cref="Torderel.PeldeRel.Shared.Interfaces.MultiIndexRequestData"/> Object, welches Request-Daten speichert</param>
        /// <returns>True wenn realizable</returns>
        /// <exception cref="System.ArgumentNullException">Wenn (1) oder (2) hier eintreten, wird eine Exception geworfen</exception>
        public bool QueryDocumentList(MultiIndexRequestData requestData)
        {
            //parameters checking (1)
            if (requestData == null)
                throw new ArgumentNullException("requestData", "NO request-data given!");
            bool retVal = false;
            //existiert die Masken überhaupt?
            retVal = this.ExistsDocuments(requestData);
            // ExistsDocuments returns false after a message when both counts are zero, so the
            // selection question is skipped.
            if (retVal)
            {
                //Fügt Nutzer Löschmöglichkeiten an, wenn es welche gibt...
                retVal = this.SelectDocumentList(requestData);
            }
            return retVal;
        }
        #endregion
        #region private bool ExistsDocuments(Torderel.PeldeRel.Shared.Interfaces.MultiIndexRequestData requestData)
        /// <summary>
        /// Existiert eine Dokumentenliste mit mehr als 0 Dokumenten? 
        /// </summary>
        /// <param name="requestData">Request Daten</param>
        /// <returns>True wenn es Dokumen gibt</returns>
        /// <exception cref="System.ArgumentNullException">Wenn (1) hier eintritt, wird eine Exception geworfen</exception>
        private bool ExistsDocuments(MultiIndexRequestData requestData)
        {
            bool retVal = false;
            //parameters checking (2)
            if (requestData == null)
                throw new ArgumentNullException("requestData", "NO request-data given!");
            // The request counts as empty only when both counts are zero; selected documents with
            // AllDocumentsCount 0, or the reverse, pass.
            if (requestData.AllDocumentsCount == 0 && requestData.SelectedDocumentsCount == 0)
            {
                this.MessageManager.Show<MessageResult>("DMS89202");//Es wurden keine Dokumente gefunden. Bitte überprüfen Sie Ihre Sucheingaben oder den aktuellen Pfad.
            }
            else
            {
                retVal = true;
            }
            return retVal;
        }
        #endregion
        #region private bool SelectDocumentList(Torderel.PeldeRel.Shared.Interfaces.MultiIndexRequestData requestData)
        /// <summary>
        /// SelectDocumentList, with the requestData.
        /// Verarbeitet Auswahl im Grid, Ergebnis wird requestData.UseOnlySelected gesetzt.
        /// </summary>
        /// <param name="requestData">The requestData</param>
        /// <returns>True wenn realizable</returns>
        /// <exception cref="System.ArgumentNullException">Wenn (3) hier eintritt, wird eine Exception geworfen</exception>
        private bool SelectDocumentList(MultiIndexRequestData requestData)
        {
            bool retVal = false;
            //parameters checking (3)
            if (requestData == null)
                throw new ArgumentNullException("requestData", "NO request-data given!");
            // Without a selection the method returns false after a message, even if
            // AllDocumentsCount is positive; a run over all documents needs a selection and No.
            if (requestData.SelectedDocumentsCount > 0)
            {
                MessageResult mr;
                // DMS89205 is used for exactly one selected document and DMS89201 for more, both
                // given the count; 1 picks DMS89205 and 5 picks DMS89201.
                if (requestData.SelectedDocumentsCount == 1)
                {
                    mr = this.MessageManager.Show<MessageResult>("DMS89205", requestData.SelectedDocumentsCount);
                }
                else
                {
                    mr = this.MessageManager.Show<MessageResult>("DMS89201", requestData.SelectedDocumentsCount);
                }
                switch (mr)
                {
                    // Yes and No return true, setting UseOnlySelected to true or false; Cancel or
                    // any other result returns false and leaves UseOnlySelected unchanged.
                    case MessageResult.Yes:
                        requestData.UseOnlySelected = true;
                        retVal = true;
                        break;
                    case MessageResult.No:
                        requestData.UseOnlySelected = false;
                        retVal = true;
                        break;
                    case MessageResult.Cancel:
                    default:
                        //abbrechen
                        break;
                }
            }
            else
            {
                this.MessageManager.Show<MessageResult>("DMS89203");//Es wurden keine Dokumente ausgewählt.
            }
            return retVal;
        }
        #endregion
    }
}

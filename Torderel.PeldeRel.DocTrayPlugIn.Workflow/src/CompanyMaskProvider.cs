/*
 * Shows the company index mask and archives tray documents into the DMS under the document class
 * I_ARCHIV. The mask presentation is created lazily on first access and is also handed to the base
 * class as PresentationBase, so both work on the same instance. ShowIndexMask must run before
 * ArchiveDocuments reaches its refocus step, because that step uses the smart part it stores. For
 * a multi-selection, ArchiveDocuments reassigns the shared SelectedDocument and restores each
 * element's stored index data into the mask before validating and archiving it.
 * ArchiveDocumentToDms builds the column dictionary from the mask, user and note data and
 * extenders, writes it, then notifies the extenders.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeldeRel.Dokumentekorb.Common;
using PeldeRel.Dokumentekorb.Public;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Interface;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.Extenders;
using Torderel.Framework.Messages;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.Validation;
using Torderel.Framework.WorkItemModel;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Business.EventArgs;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
    /// <summary>
    /// Provider für das Anzeigen der Indexmaske und die Archivierung sowohl einzelner Dokumente als auch Dokumentcontainern
    /// </summary>
    [WorkItem(typeof(IIndexMaskProvider))]
    public sealed class CompanyMaskProvider : ProviderBase, ISingleSelectIndexMaskProvider
    {
        /// <summary>
        /// Resolved from Services on first use through the SmartPartManager property and cached
        /// afterwards.
        /// </summary>
        private ISmartPartManager smartPartManager;

        /// <summary>
        /// Created on first access through the CompanyMaskPresentation property; ClearFields and
        /// the single-document path read this field directly, so they see null until something has
        /// used the property.
        /// </summary>
        private CompanyMaskPresentation companyMaskPresentation;
        /// <summary>
        /// Set by ShowIndexMask; ArchiveDocuments uses its platform object to move focus back into
        /// the mask after a successful archive.
        /// </summary>
        private ISmartPart indexMaskSmartPart;

        private ISmartPartManager SmartPartManager
        {
            get { return smartPartManager ?? (smartPartManager = Services.Get<ISmartPartManager>(true)); }
        }

        private CompanyMaskPresentation CompanyMaskPresentation
        {
            get
            {
                // The same new instance is assigned to PresentationBase, so base-class code and
                // this provider share one presentation and its index data.
                if (companyMaskPresentation == null)
                {
                    this.companyMaskPresentation = new CompanyMaskPresentation(this);
                    this.PresentationBase = this.companyMaskPresentation;
                }
                return this.companyMaskPresentation;
            }
        }

        /// <summary>
        /// Loads the extension plug-ins before Activate is called; any exception from the base
        /// start, the loading or the activation is traced and shown to the user instead of
        /// propagating.
        /// </summary>
        protected override void OnRunStarted()
        {
            using (Tracer.TraceMethod())
            {
                try
                {
                    base.OnRunStarted();

                    LoadIndexMaskExtensionPlugIns("torderel.dmsdoctray.companymask.extension");

                    Activate();
                }
                catch (Exception ex)
                {
                    Tracer.Error(Namespace.TraceCategory, ex, "OnRunStarted()");
                    ExceptionInfo.ShowException("Dokumentenkorb Pro - DokumentekorbWorkItem", ex);
                }
            }
        }

        #region ISingleSelectIndexMaskProvider Member

        /// <summary>
        /// Archviert einen TrayDocument in der Saperion
        /// </summary>
        /// <param name="selectedDocuments">die zu archvierenden Dokumente</param>
        /// <returns>archivierte Dokumente</returns>
        IList<ITrayDocument> ISingleSelectIndexMaskProvider.Archive(IList<ITrayDocument> selectedDocuments)
        {
            using (Tracer.TraceMethod())
            using (var scope = new TraceScope(CompanyComponent.WorkflowModule.ArchiveDocument,
                                              Resources.TraceActionDescription_ActionName_Company_ArchiveDocument))
            {
                // Only the filtered list reaches ArchiveDocuments, and its Count decides between
                // the single-document path and the multi-selection path there.
                IList<ITrayDocument> validatedDocumentsList = FilterDocumentAndContainerList(selectedDocuments);
                IList<ITrayDocument> archivedDocuments = ArchiveDocuments(validatedDocumentsList);
                // The scope is marked done only after ArchiveDocuments has returned, which happens
                // even when nothing was archived.
                scope.Done();
                return archivedDocuments;
            }
        }

        #endregion

        /// <summary>
        /// Blendet die Indexmaske aus.
        /// </summary>
        public void ClearFields()
        {
            using (Tracer.TraceMethod())
            {
                // Validation messages are cleared even when no presentation exists yet; the fields
                // are cleared only if the mask was already built.
                ClearOldValidationMessages();

                if (this.companyMaskPresentation != null)
                {
                    this.companyMaskPresentation.ClearFields();
                }
            }
        }

        /// <summary>
        /// Zeigt die Indexmaske mit Werten aus der Settingsausgewählten indexMaskbehaviorData.
        /// Soll von einem DokumentenkorbIndexMaskProvider oder Extension aufgerufen werden.
        /// </summary>
        /// <param name="workspace">Oberfläche</param>
        /// <param name="dataQualityMessageListener">Message-Liste für Datenqualitätsmeldungen von Extensions, kann 'null' sein</param>
        /// <param name="initialIndexMaskBehaviorData">Die initiale indexMaskBehaviorData. Wenn 'null' wird die im Setting gespeicherte aktuelle IndexMaskBehaviorData verwendet.</param>
        public override void ShowIndexMask(IWorkspace workspace, IListMessageListener dataQualityMessageListener,
                                           IndexMaskBehaviorData initialIndexMaskBehaviorData)
        {
            using (Tracer.TraceMethod())
            using (var scope = new TraceScope(CompanyComponent.WorkflowModule.ShowCompanyMask,
                                              Namespace.UserInterface.BuildIndexMask))
            {
                // The listener is stored before the base call, so base-class code running during
                // ShowIndexMask can already report through it.
                this.dataQualityMessageListener = dataQualityMessageListener;
                base.ShowIndexMask(workspace, dataQualityMessageListener, initialIndexMaskBehaviorData);

                // A null argument keeps whatever behavior data the base call left in place.
                if (initialIndexMaskBehaviorData != null)
                {
                    indexMaskBehaviorData = initialIndexMaskBehaviorData;
                }

                // erzeuge eine neue SmartPart für die IndexMaske
                indexMaskSmartPart = SmartPartManager.AddNewSmartPart(Guid.NewGuid().ToString(),
                    "Torderel.PeldeRel.DocTrayPlugIn.Company.IndexMask", this);

                // zeige Workspace an
                workspace.Show(indexMaskSmartPart);

                // Reading the property here creates the presentation if no earlier call did, and
                // publishes it in the work item state under the company mask key.
                State[Namespace.Presentation.StateKey.CompanyMaskPresentation] = CompanyMaskPresentation;
                scope.Done();
            }
        }

        /// <summary>
        /// Extender für Erinnerungen etc aufrufen.
        /// </summary>
        /// <param name="trayDocument">der aktuelle Dokumentekorb TrayDocument</param>
        protected override void ShowAnalyserData(ITrayDocument trayDocument)
        {
            base.ShowAnalyserData(trayDocument);

            // Automation is re-run only when the document carries analyser data that is new for
            // the selected document; highlighting is refreshed every time.
            if (trayDocument.HasNewAnalyserData(SelectedDocument))
            {
                this.CompanyMaskPresentation.DoAutomation(false);
            }
            this.CompanyMaskPresentation.DoAutomationHighlighting();
        }

        /// <summary>
        /// Validiert die Indexmaske und archiviert das Dokument oder den Container
        /// </summary>
        /// <returns>validierte Dokumente</returns>
        public IList<ITrayDocument> ArchiveDocuments(IList<ITrayDocument> selectedDocuments)
        {
            using (Tracer.TraceMethod())
            {
                var validatedDocuments = new List<ITrayDocument>();
                try
                {
                    bool validAndArchived = true;

                    // Without a selected document nothing is archived and an empty list comes
                    // back.
                    if (SelectedDocument == null)
                    {
                        Tracer.SetMethodReturnValue(false);
                        return validatedDocuments;
                    }

                    // Einzeldokument
                    if (selectedDocuments != null && selectedDocuments.Count == 1)
                    {
                        // The single path archives SelectedDocument, not the element of the passed
                        // list, and passes the field, which is only set once the presentation
                        // property has been used.
                        validAndArchived = DoValidationAndArchiveDocument(SelectedDocument, this.companyMaskPresentation,
                            "ProgramPart.CompanyArchive", "Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.CompanyMaskPresentation");

                        // Only documents for which validation and archiving both succeeded are
                        // returned.
                        if (validAndArchived)
                            validatedDocuments.Add(SelectedDocument);
                    }

                    //Mehrfachselektion
                    if (selectedDocuments != null && selectedDocuments.Count > 1)
                    {
                        // The current mask contents are captured as a string and passed to
                        // RemoveInvalidDocuments, which returns the elements allowed to be
                        // archived.
                        string currentState = CompanyMaskPresentation.StoreIndexData();
                        bool documentWithoutContainerFound = false;

                        IList<ITrayDocument> validElements = RemoveInvalidDocuments(selectedDocuments, currentState);

                        foreach (ITrayDocument trayDocument in selectedDocuments)
                        {
                            // Processing stops at the first element that fails; documents archived
                            // before it stay in the returned list.
                            if (!validAndArchived)
                            {
                                break;
                            }
                            // Elements filtered out are skipped without archiving and only raise
                            // the flag that triggers the notice after the loop.
                            if (!validElements.Contains(trayDocument))
                            {
                                documentWithoutContainerFound = true;
                            }
                            else
                            {
                                // RestoreIndexData appends notice users, so the previous element's
                                // ones are cleared first.
                                CompanyMaskPresentation.SelectedNoticeUsers.Clear();
                                // A container is archived through its first document, using the
                                // container's index data. Example: selection [A in container C, B
                                // loose] archives C via its first document with C's data, then B
                                // with B's own data.
                                if (trayDocument.Container != null)
                                {
                                    //Bestimme Dokument stellvertretend für den Container
                                    SelectedDocument = trayDocument.Container.Documents.First();
                                    Dictionary<string, string> containerData = CompanyMaskPresentation.GetIndexDataAsDictionary(trayDocument.Container.IndexData);
                                    // Restoring the element's data into the mask is needed because
                                    // validation and archiving read their values from the
                                    // presentation, not from the document.
                                    CompanyMaskPresentation.RestoreIndexData(containerData);

                                    validAndArchived = DoValidationAndArchiveDocument(SelectedDocument, CompanyMaskPresentation,
                                        "ProgramPart.CompanyArchive", "Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.CompanyMaskPresentation");

                                    if (validAndArchived)
                                        validatedDocuments.Add(SelectedDocument);
                                }
                                //Bei Einzeldokument hinzufügen
                                if (trayDocument.Container == null)
                                {
                                    // SelectedDocument is left pointing at the last processed
                                    // element after the loop.
                                    SelectedDocument = trayDocument;
                                    Dictionary<string, string> trayDocumentData =
                                        CompanyMaskPresentation.GetIndexDataAsDictionary(trayDocument.IndexData);
                                    CompanyMaskPresentation.RestoreIndexData(trayDocumentData);

                                    validAndArchived = DoValidationAndArchiveDocument(SelectedDocument, CompanyMaskPresentation,
                                        "ProgramPart.CompanyArchive", "Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.CompanyMaskPresentation");

                                    if (validAndArchived)
                                        validatedDocuments.Add(SelectedDocument);
                                }
                            }
                        }

                        // The notice about skipped documents appears only when something was
                        // skipped and at least one element was archived.
                        if (documentWithoutContainerFound && validatedDocuments.Count > 0)
                        {
                            IMessageObject messageObject = MessageManager.GetMessageObject("DKO10039");
                            if (messageObject != null)
                            {
                                MessageManager.Show(messageObject);
                            }
                        }
                    }

                    // Refocusing happens only when the last attempt succeeded; it requires
                    // indexMaskSmartPart from ShowIndexMask.
                    if (validAndArchived)
                    {
                        Common.Utilities.ActivateFirstBoundInputControl(indexMaskSmartPart.PlatformObject as Control);
                    }

                    Tracer.SetMethodReturnValue(validAndArchived);
                    return validatedDocuments;
                }

                catch (Exception ex)
                {
                    // Any exception is traced and the documents archived up to that point are
                    // still returned.
                    Tracer.Error(Namespace.TraceCategory, ex);
                    Tracer.SetMethodReturnValue(false);
                    return validatedDocuments;
                }
            }
        }

        protected override Guid? ArchiveDocumentToDms(ITrayDocument selectedDocument)
        {
            using (Tracer.TraceMethod())
            {
                try
                {
                    ITrayDocument currentDocument = selectedDocument;

                    // A null document shows message DKO10005 and returns null, so the caller
                    // treats it as not archived.
                    if (currentDocument == null)
                    {
                        MessageManager.Show(this, "DKO10005");
                        Tracer.SetMethodReturnValue(null);
                        return null;
                    }

                    // If the login does not complete, null is returned without a further trace
                    // entry.
                    if (!SaperionAccessController.WaitForLogInAndShowMessage(MessageManager, this))
                    {
                        return null;
                    }

                    // An existing Guid is reused, otherwise a new one is assigned; it is written
                    // back before the property list is built so the archive data uses the same id.
                    Guid guid = currentDocument.Guid ?? Guid.NewGuid();
                    currentDocument.Guid = guid;

                    string className = "I_ARCHIV";

                    // Mask data first, then user and note columns; both use Dictionary.Add, so a
                    // key produced twice throws and ends in the catch below with a null result.
                    var propertyList = CompanyMaskPresentation.BuildCompanyArchiveData(currentDocument.Guid);
                    AddSaperionRelevantData(propertyList);

                    List<IIndexMaskAutomationExtender> extenderList = CompanyMaskPresentation.GetActiveExtenders<IIndexMaskAutomationExtender>().ToList();

                    // Each active automation extender returns key/value pairs built from the
                    // document and the columns so far; they are flattened and added in extender
                    // order.
                    foreach (var extenderPropertyList in extenderList.Select(presentationExtender => presentationExtender.GetArchiveData(currentDocument, propertyList)).SelectMany(extenderPropertyList => extenderPropertyList))
                    {
                        propertyList.Add(extenderPropertyList.Key, extenderPropertyList.Value);
                    }

                    // Only the column names are traced, not their values.
                    Tracer.Information(Namespace.TraceCategory, "Folgende Spalten werden in die I_ARCHIV geschrieben:");
                    foreach (var key in propertyList.Keys)
                    {
                        Tracer.Information(Namespace.TraceCategory, "Spalte: {0}", key);
                    }

                    // The file list is built from the current document; on success the extenders
                    // are told the final Guid along with the complete property list.
                    if (
                        SaperionAccessController.AddNewDocument(className, GetDocumentName(), BuildFileList(currentDocument),
                                                                propertyList))
                    {
                        Tracer.SetMethodReturnValue(guid);
                        Tracer.Information(Namespace.TraceCategory, "Dokument mit Guid {0} wurde in DMS abgelegt", guid);

                        foreach (var extender in extenderList)
                        {

                            extender.OnDocumentArchived(guid, currentDocument, propertyList);
                        }

                        return guid;
                    }
                }

                catch (Exception ex)
                {
                    Tracer.Error(Namespace.TraceCategory, ex);
                    Tracer.SetMethodReturnValue(null);
                    return null;
                }

                // Reached when AddNewDocument reports failure; nothing is passed to the extenders
                // in that case.
                Tracer.SetMethodReturnValue(null);
                return null;
            }
        }

        /// <summary>
        /// Adds the creator, author and best-practice columns and, when present, the user's note,
        /// to the archive property list.
        /// </summary>
        private void AddSaperionRelevantData(Dictionary<string, string> propertyList)
        {
            // Daten des Bereichs übernehmen
            IBereich bereich = CompanyMaskPresentation.Bereich.FirstOrDefault(b => b.ID == CompanyMaskPresentation.SelectedBereich);
            // The area matching SelectedBereich is looked up; if none matches, the note is not
            // written at all.
            string companyNote = CompanyMaskPresentation.Note;

            // Creator and author both get the long name of the currently logged-in user.
            propertyList.Add("ERSTELLER_BEZ", SaperionAccessController.GetCurrentUserLangname());
            propertyList.Add("AUTOR_BEZ", SaperionAccessController.GetCurrentUserLangname());
            propertyList.Add("BEST_PRACTICE", "0");

            // The note is written only when it is non-empty and a matching area exists.
            if (!string.IsNullOrEmpty(companyNote) && bereich != null)
            {
                string placeForCompanyNote = "BEMERKUNG";

                bool foundAccountingComponent = false;
                // Any active accounting extender moves the note into RE_NOTIZ; only the default
                // BEMERKUNG case can add SHOW_BEMERKUNG, and only when ShowNote is set.
                foreach (IExtender extender in this.CompanyMaskPresentation.Extenders)
                {
                    if (extender is IAccountingExtender && extender.IsActive)
                    {
                        foundAccountingComponent = true;
                    }
                }

                if (foundAccountingComponent)
                {
                    placeForCompanyNote = "RE_NOTIZ";
                }
                else
                    if (CompanyMaskPresentation.ShowNote)
                    {
                        propertyList.Add("SHOW_BEMERKUNG", "1");
                    }
                // The note is prefixed with the user's long name and the current local time in
                // brackets, followed by a line break, e.g. "[Name time]" then the note text.
                propertyList.Add(placeForCompanyNote, "[" + SaperionAccessController.GetCurrentUserLangname() + " " + DateTime.Now + "]" + Environment.NewLine + companyNote);
            }
        }

        /// <summary>
        /// Führt die ExtenderValidierungen für Erinnerungsdatum und Dokumentendatum durch
        /// </summary>
        /// <param name="resultCollection">Validierungsergebnisse</param>
        protected override void CallValidationExtenders(IValidationResultCollection resultCollection)
        {
            // Only the first active extender of each date type is used; each gets the date as
            // ObjectToValidate before the matching panel group is validated, and its results are
            // appended to the caller's collection.
            using (Tracer.TraceMethod())
            {
                IFutureDateNotValidExtender changeCompanyDate =
                        CompanyMaskPresentation.GetActiveExtenders<IFutureDateNotValidExtender>().FirstOrDefault();

                if (changeCompanyDate != null)
                {
                    // Validates the inbound date of the document against the future-date rule via
                    // the panelDocumentInboundSemantic group.
                    changeCompanyDate.ObjectToValidate = CompanyMaskPresentation.DocumentInboundDate;
                    IValidationResultCollection resultCollectionDocumentinfeedDate = ValidationManager.Validate(CompanyMaskPresentation, new ValidationParameters("panelDocumentInboundSemantic", new Collection<IExtender>(), new ExtenderContext()));
                    resultCollection.AddRange(resultCollectionDocumentinfeedDate);
                }

                IPastDateNotValidExtender showSimpleReminderExtender =
                        CompanyMaskPresentation.GetActiveExtenders<IPastDateNotValidExtender>().FirstOrDefault();

                if (showSimpleReminderExtender != null)
                {
                    // Validates the reminder date against the past-date rule via the
                    // panelReminderDateSemantic group; without that extender, no reminder check
                    // runs.
                    showSimpleReminderExtender.ObjectToValidate = CompanyMaskPresentation.ReminderDate;
                    IValidationResultCollection resultCollectionReminderDate = ValidationManager.Validate(CompanyMaskPresentation, new ValidationParameters("panelReminderDateSemantic", new Collection<IExtender>(), new ExtenderContext()));
                    resultCollection.AddRange(resultCollectionReminderDate);
                }
            }
        }
    }
}

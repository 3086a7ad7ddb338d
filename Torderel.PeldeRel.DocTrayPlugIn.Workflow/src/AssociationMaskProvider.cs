/*
 * Shows an index mask in the document tray and files the one selected document, with index data
 * read from that mask, into the DMS. ShowIndexMask creates the mask's smart part and publishes the
 * lazily built presentation in the shared State. The Archive command filters the selection, then
 * ArchiveDocuments runs validation and archiving through the base class helper.
 * ArchiveDocumentToDms is this provider's override for the DMS step: it waits for the DMS login,
 * builds the index dictionary from the presentation's current selections plus extender data, and
 * adds the document under a fixed profile. The archive path relies on ShowIndexMask having run
 * first, because that is what creates the presentation.
 */
using PeldeRel.Dokumentekorb.Common;
using PeldeRel.Dokumentekorb.Public;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Business.DmsAccess;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Messages;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
	/// <summary>
	/// This class contains logic to provide an archive functionality for the document tray.
	/// </summary>
	[WorkItem(typeof(IIndexMaskProvider))] // with this attribute it is possible to load this plugin new.
	public sealed class AssociationMaskProvider : ProviderBase, ISingleSelectIndexMaskProvider
	{
		#region Fields

		/// <summary>
		/// Cached manager, filled on the first read of the SmartPartManager property and reused
		/// afterwards.
		/// </summary>
		private ISmartPartManager smartPartManager;
		/// <summary>
		/// Stays null until the AssociationMaskPresentation property is first read, which
		/// ShowIndexMask does as its last step. ClearFields, ArchiveDocuments and
		/// BuildAssociationArchiveData read this field directly, so they expect the mask to have
		/// been shown before.
		/// </summary>
		private PeldeRel.DocTrayPlugIn.Workflow.Association.AssociationMaskPresentation associationMaskPresentation;

		// this field contains the representation of the index mask, this field is provided
		// as separate field to be able to access all data that is displayed in the index mask
		// to do the archive action
		private ISmartPart indexMaskSmartPart;

		#endregion Fields

		#region Properties

		// provides access to the SmartPartManager
		private ISmartPartManager SmartPartManager
		{
			get
			{
				// The service is looked up only once; later reads return the cached instance.
				if (null == smartPartManager)
				{
					this.smartPartManager = Services.Get<ISmartPartManager>(true);
				}

				return this.smartPartManager;
			}
		}

		// provides access to the control that can be used hold document specific information
		private PeldeRel.DocTrayPlugIn.Workflow.Association.AssociationMaskPresentation AssociationMaskPresentation
		{
			get
			{
				if (this.associationMaskPresentation == null)
				{
					// The presentation receives this provider. It is also assigned to
					// PresentationBase, so base-class logic works on the same instance the archive
					// data is read from.
					this.associationMaskPresentation = new PeldeRel.DocTrayPlugIn.Workflow.Association.AssociationMaskPresentation(this);
					this.PresentationBase = this.associationMaskPresentation;
				}

				return this.associationMaskPresentation;
			}
		}

		#endregion Properties

		#region Methods
		/// <summary>
		/// Handles the archive command.
		/// </summary>
		/// <param name="selectedDocuments">The selected documents.</param>
		/// <returns></returns>
		IList<ITrayDocument> ISingleSelectIndexMaskProvider.Archive(IList<ITrayDocument> selectedDocuments)
		{
			// The selection is filtered first, so only the filtered list reaches ArchiveDocuments.
			// The returned list holds only the documents that were actually archived.
			IList<ITrayDocument> newSelectedDocuments = FilterDocumentAndContainerList(selectedDocuments);
			return ArchiveDocuments(newSelectedDocuments);
		}

		/// <summary>
		/// Clears masks specific fields.
		/// </summary>
		public void ClearFields()
		{
			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
			{
				// Old validation messages are cleared even when no presentation has been created
				// yet; the mask fields are cleared only if one exists.
				ClearOldValidationMessages();

				if (this.associationMaskPresentation != null)
				{
					this.associationMaskPresentation.ClearFields();
				}
			}
		}

		/// <summary>
		/// Shows the index mask.
		/// </summary>
		/// <param name="workspace">The workspace.</param>
		/// <param name="dataQualityMessageListener">The data quality message listener.</param>
		/// <param name="initialIndexMaskBehaviorData">The initial index mask behavior data.</param>
		public override void ShowIndexMask(IWorkspace workspace, IListMessageListener dataQualityMessageListener, IndexMaskBehaviorData initialIndexMaskBehaviorData)
		{
			// The base receives the behavior data currently stored, not the new argument. The
			// argument is stored afterwards, and only when it is non-null, so passing null keeps
			// the previous behavior data.
			base.ShowIndexMask(workspace, dataQualityMessageListener, base.indexMaskBehaviorData);

			this.dataQualityMessageListener = dataQualityMessageListener;

			if (initialIndexMaskBehaviorData != null)
			{
				base.indexMaskBehaviorData = initialIndexMaskBehaviorData;
			}
			// this smart part contains the elements and the logic of the index mask part of the current plugin
			indexMaskSmartPart = this.SmartPartManager.AddNewSmartPart(Guid.NewGuid().ToString(), "Torderel.PeldeRel.DocTrayPlugIn.Association.IndexMask", this);

			// this actions shows the index mask
			workspace.Show(indexMaskSmartPart);

            // this statement makes the instance AssociationMaskPresentation available to all providers
            this.State["PeldeRel.Dokumentekorb.Presentation.StateKey.AssociationMaskPresentation"] = this.AssociationMaskPresentation;
		}

		/// <summary>
		/// Archives all documents of a document tray.
		/// </summary>
		/// <param name="selectedDocuments">A list with the documents that should be archived.</param>
		/// <returns></returns>
		public IList<ITrayDocument> ArchiveDocuments(IList<ITrayDocument> selectedDocuments)
		{
			using (IMethodTrace tracer = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
			{
				// The result stays empty whenever nothing is archived: no selected document,
				// failed validation or archiving, or an exception.
				IList<ITrayDocument> retval = new List<ITrayDocument>();

				try
				{
					bool isArchived = true;

					// Archiving works on the base class's single SelectedDocument, not on the
					// passed list. If nothing is selected, false is traced and the empty list is
					// returned.
					if (this.SelectedDocument == null)
					{
						tracer.SetMethodReturnValue(false);
						return retval;
					}
                    // The presentation field and the two string keys go to the base helper. Its
                    // boolean result tells whether the document was validated and stored.
                    isArchived = DoValidationAndArchiveDocument(this.SelectedDocument, this.associationMaskPresentation, "ProgramPart.AssociationArchive", "Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association.AssociationMaskPresentation");

                    // at the moment we archive one document at a time so we need to do a single check
					if (isArchived)
					{
						// Only the one selected document is ever added, so the result has zero or
						// one element, however long the input list is.
						retval.Add(this.SelectedDocument);
					}

					// at the moment we archive one document at a time so we need to to the same as above
					if (isArchived)
					{
                        // After a successful archive, focus moves to the first bound input control
                        // of the mask's Windows Forms control, ready for the next document. The
                        // cast assumes the smart part implements IWindow.
                        Utilities.ActivateFirstBoundInputControl(((IWindow)this.indexMaskSmartPart).PlatformObject as System.Windows.Forms.Control, false, false);
					}

					tracer.SetMethodReturnValue(isArchived);

					return retval;
				}
				catch (Exception ex)
				{
                    // Exceptions are logged and swallowed, so the caller sees an empty list just
                    // as for a failed archive.
                    Tracer.Error(Namespace.TraceCategory, ex);
					tracer.SetMethodReturnValue(false);
					return retval;
				}
			}
		}

		/// <summary>
		/// Takes logic of the provider that is responsible for the specific action to get and save the data in DMS.
		/// </summary>
		/// <param name="selectedDocument">The selected document from document tray.</param>
		/// <returns>Created document guid, or null, if unable to create</returns>
		protected override Guid? ArchiveDocumentToDms(ITrayDocument selectedDocument)
		{
			using (IMethodTrace tracer = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
			{
				try
				{
					ITrayDocument document = selectedDocument;

					// With no document, message DKO10005 is shown and null is returned without
					// contacting the DMS.
					if (document == null)
					{
						MessageManager.Show(this, "DKO10005");
						tracer.SetMethodReturnValue(null);

						return null;
					}

					// MessageManager is passed in, so any message about the login is shown by that
					// call. This method simply returns null.
					if (!SaperionAccessController.WaitForLogInAndShowMessage(MessageManager, this))
					{
						return null;
					}

					// The tray document's own Guid is reused when it has one, so the DMS entry and
					// the tray document share an id; otherwise a fresh Guid is generated. The same
					// value is written into the index data and returned on success.
					Guid guid = document.Guid.HasValue ? document.Guid.GetValueOrDefault() : Guid.NewGuid();
					// Every document from this mask is filed under this one fixed profile.
					string profile = "I_KAMMER";
					string documentName = GetDocumentName();
					Dictionary<string, string> data = BuildAssociationArchiveData(guid);
					List<string> fileList = BuildFileList(document);

					// The guid is returned only when AddNewDocument reports true. A false result
					// falls through to the null return at the end.
					if (SaperionAccessController.AddNewDocument(profile, documentName, fileList, data))
					{
						tracer.SetMethodReturnValue(guid);
						Tracer.Information(Namespace.TraceCategory, "Dokument mit Guid {0} wurde in DMS abgelegt", guid);
						return guid;
					}
				}
				catch (Exception ex)
				{
                    // Exceptions here, including those rethrown by BuildAssociationArchiveData,
                    // are logged and turned into a null result.
                    Tracer.Error(Namespace.TraceCategory, ex);
					tracer.SetMethodReturnValue(null);
					return null;
				}

				tracer.SetMethodReturnValue(null);

				return null;
			}
		}

		/// <summary>
		/// This method collects all relevant information from GUI and provides the as a dictionary, prepared for archiving.
		/// </summary>
		/// <param name="guid">Guid object containing zuordnung GUID</param>
		/// <returns>
		/// dictionary with index data for archiving
		/// </returns>
		private Dictionary<string, string> BuildAssociationArchiveData(Guid guid)
		{
			using (IMethodTrace tracer = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, guid))
			{
				try
				{
					var data = new Dictionary<string, string>();
					// Each lookup matches the presentation's selected key against its list and
					// yields null when nothing matches. For example, if SelectedBereich matches no
					// entry, bereich is null and ARP_BEREICH_ID and ARP_BEREICH_BEZ are written as
					// empty strings.
					IMandant client = this.associationMaskPresentation.Clients.FirstOrDefault(c => c.Number == this.associationMaskPresentation.SelectedClientNumber);
					IBereich bereich = this.associationMaskPresentation.Bereich.FirstOrDefault(b => b.ID == this.associationMaskPresentation.SelectedBereich);
					IOrdner ordner = this.associationMaskPresentation.Ordner.FirstOrDefault(o => o.ID == this.associationMaskPresentation.SelectedOrdner);
					IRegister register = this.associationMaskPresentation.Register.FirstOrDefault(r => r.ID == this.associationMaskPresentation.SelectedRegister);
					IDocumentStatus status = this.associationMaskPresentation.DocumentStatus.FirstOrDefault(ds => ds.ID == this.associationMaskPresentation.SelectedDocumentStatus);
					IBenutzer erledigung = this.associationMaskPresentation.DmsUsers.FirstOrDefault(u => u.ID == this.associationMaskPresentation.SelectedDmsUser);
					IBenutzer autor = this.associationMaskPresentation.DmsAuthors.FirstOrDefault(a => a.ID == this.associationMaskPresentation.SelectedDmsAuthor);
					IPrioritaet prioritaet = this.associationMaskPresentation.Priorities.FirstOrDefault(p => p.ID == this.associationMaskPresentation.SelectedPriority);
					IFundstelle fundstelle = this.associationMaskPresentation.PlacesOfFinding.FirstOrDefault(p => p.ID == this.associationMaskPresentation.SelectedPlaceOfFinding);
					// The reference number is matched on its ReferenceNumber value, not on an ID
					// as the other lookups are.
					IAktenzeichen aktenzeichen = this.associationMaskPresentation.ReferenceNumbers.FirstOrDefault(r => r.ReferenceNumber == this.associationMaskPresentation.SelectedReferenceNumber);
					IEreignis ereignis = this.associationMaskPresentation.Occasions.FirstOrDefault(o => o.ID == this.associationMaskPresentation.SelectedOccasion);
					ILehrgang lehrgang = this.associationMaskPresentation.CoursesOfLecture.FirstOrDefault(c => c.ID == this.associationMaskPresentation.SelectedCourseOfLecture);
					IPerson person = this.associationMaskPresentation.Persons.FirstOrDefault(p => p.ID == this.associationMaskPresentation.SelectedPerson);
					string bemerkung = this.associationMaskPresentation.Note;
					string kenntnis = this.associationMaskPresentation.SelectedNoticeUsersAsString;
					string betreff = this.associationMaskPresentation.Topic;

					// Dictionary.Add throws on a duplicate key. Each built-in key is added at most
					// once, but an extender key that repeats one of them makes the whole build
					// fail.
					data.Add("UNIQUE_DOK_ID", guid.ToString());

					// Client fields are written only when the selected client number matched an
					// entry; otherwise all three keys are absent.
					if (client != null)
					{
						data.Add("MANDANT_ID", client.ID);
						data.Add("MANDANT_NR", client.Number);
						data.Add("MANDANT_BEZ", client.Description);
					}

					// Area, status and ERLEDIGUNG_BEZ are always present, as empty strings when
					// unset. Most other fields are left out entirely when empty.
					data.Add("ARP_BEREICH_ID", bereich != null ? bereich.ID : string.Empty);
					data.Add("ARP_BEREICH_BEZ", bereich != null ? bereich.Description_Dms : string.Empty);
					data.Add("DOKU_STATUS", status != null ? status.Description : string.Empty);

					if (autor != null && !string.IsNullOrEmpty(autor.Longname))
					{
						data.Add("AUTOR_BEZ", autor.Longname);
					}

					if (betreff != null && !string.IsNullOrEmpty(betreff))
					{
						data.Add("BETREFF", betreff);
					}

					if (kenntnis != null && !string.IsNullOrEmpty(kenntnis))
					{
						data.Add("KENNTNIS_BEZ", kenntnis);
					}

					// Folder fields are added only when a folder was found and its description is
					// non-empty.
					if (ordner != null && !string.IsNullOrEmpty(ordner.Description))
					{
						data.Add("ARP_ORDNER_ID", ordner != null ? ordner.ID : string.Empty);
						data.Add("ARP_ORDNER_BEZ", ordner != null ? ordner.Description : string.Empty);
					}

					if (register != null && !string.IsNullOrEmpty(register.Description))
					{
						data.Add("ARP_REGISTER_ID", register.ID);
						data.Add("ARP_REGISTER_BEZ", register.Description);
					}

					if (this.associationMaskPresentation.DocumentDate.HasValue)
					{
						// Dates are formatted with ToShortDateString, so their text depends on the
						// current culture.
						data.Add("DOKU_DATUM", Convert.ToDateTime(this.associationMaskPresentation.DocumentDate).ToShortDateString());
					}

					if (this.associationMaskPresentation.ReminderDate.HasValue)
					{
						// WV_CHECK is set to "1" only together with a reminder date; without a
						// date neither key exists.
						data.Add("WV_DATUM", Convert.ToDateTime(this.associationMaskPresentation.ReminderDate).ToShortDateString());
						data.Add("WV_CHECK", "1");
					}

					data.Add("ERLEDIGUNG_BEZ", erledigung != null ? erledigung.Longname : string.Empty);

					// Creation date and time come from the local clock at the moment the data is
					// built, not from the document.
					data.Add("ERSTELL_DATUM", System.DateTime.Today.ToShortDateString());  // time at archive
					data.Add("ERSTELL_ZEIT", System.DateTime.Now.ToLongTimeString());		// time at archive
					data.Add("ERSTELLER_BEZ", this.SaperionAccessController.GetCurrentUserLangname());

					if (!string.IsNullOrEmpty(bemerkung))
					{
						// The stored note is prefixed with a line holding the current user's long
						// name and the current time. BEMERKUNG_VIEW keeps the plain note, and
						// BEMERKUNG_VORHANDEN flags that a note exists.
						data.Add("BEMERKUNG", "[" + this.SaperionAccessController.GetCurrentUserLangname() + " " + DateTime.Now + "]" + Environment.NewLine + bemerkung);
						data.Add("BEMERKUNG_VORHANDEN", "1");
						data.Add("BEMERKUNG_VIEW", bemerkung);
					}

					// Each event field is written only when its guarding value is non-empty, so an
					// event with no year omits EREIGNIS_JAHR.
					if (ereignis != null)
					{
						if (!string.IsNullOrEmpty(ereignis.Shortname))
						{
							data.Add("EREIGNIS_KÜRZEL", ereignis.Shortname);
						}

						if (!string.IsNullOrEmpty(ereignis.Year))
						{
							data.Add("EREIGNIS_JAHR", ereignis.Year);
						}

						if (!string.IsNullOrEmpty(ereignis.Committee))
						{
							data.Add("EREIGNIS_GREMIUM", ereignis.Committee);
						}

						if (!string.IsNullOrEmpty(ereignis.Type))
						{
							data.Add("EREIGNIS_TYP", ereignis.Type);
						}
					}

					// Each reference-number field is added only when its guarding value is
					// non-empty.
					if (aktenzeichen != null)
					{
						if (!string.IsNullOrEmpty(aktenzeichen.ReferenceNumber))
						{
							data.Add("AKTENZEICHEN", aktenzeichen.ReferenceNumber);
						}

						if (!string.IsNullOrEmpty(aktenzeichen.ReferenceNumber))
						{
							data.Add("AZ_BEZEICHNUNG", aktenzeichen.Description);
						}

						if (!string.IsNullOrEmpty(aktenzeichen.AreaNumber))
						{
							data.Add("AZ_BEREICHNR", aktenzeichen.AreaNumber);
						}

						if (!string.IsNullOrEmpty(aktenzeichen.Area))
						{
							data.Add("AZ_BEREICH", aktenzeichen.Area);
						}

						if (!string.IsNullOrEmpty(aktenzeichen.AdditionalInformation))
						{
							data.Add("AZ_ZUSATZ", aktenzeichen.AdditionalInformation);
						}

						if (!string.IsNullOrEmpty(aktenzeichen.Year))
						{
							data.Add("AZ_JAHR", aktenzeichen.Year);
						}
					}

					if (lehrgang != null)
					{
						// The course key is always written for a found course, while its short id,
						// year and description are added only when non-empty.
						data.Add("LEHRGANG_SCHLUESSEL", lehrgang.ID);

						if (!string.IsNullOrEmpty(lehrgang.ShortID))
						{
							data.Add("LEHRGANG_ID", lehrgang.ShortID);
						}

						if (!string.IsNullOrEmpty(lehrgang.Year))
						{
							data.Add("LEHRGANG_JAHR", lehrgang.Year);
						}

						if (!string.IsNullOrEmpty(lehrgang.Description))
						{
							data.Add("LEHRGANG_KURZNAME", lehrgang.Description);
						}
					}

					if (person != null)
					{
						// The person id is always written for a found person, and the other person
						// fields only when non-empty.
						data.Add("PERSON_ID", person.ID);

						if (!string.IsNullOrEmpty(person.ShortID))
						{
							data.Add("PERSON_KENNUMMER", person.ShortID);
						}

						if (!string.IsNullOrEmpty(person.Description))
						{
							data.Add("PERSON_KURZNAME", person.Description);
						}
					}

					if (fundstelle != null && !string.IsNullOrEmpty(fundstelle.Description))
					{
						data.Add("FUNDSTELLE", fundstelle.Description);
					}

					if (prioritaet != null && !string.IsNullOrEmpty(prioritaet.Description))
					{
						data.Add("PRIORITAET", prioritaet.Description);
					}

					// here we iterate through every registered extender and pass the extender datat to the data collection
					foreach (KeyValuePair<string, string> extenderProperty in associationMaskPresentation.GetActiveExtenders<IIndexMaskPresentationExtender>().Select(presentationExtender => presentationExtender.GetArchiveData()).SelectMany(extenderPropertyList => extenderPropertyList))
					{
						data.Add(extenderProperty.Key, extenderProperty.Value);
					}

					tracer.SetMethodReturnValue(data);
					return data;
				}
				catch (Exception ex)
				{
					// The exception is logged and then rethrown, so ArchiveDocumentToDms catches
					// it and returns null.
					Tracer.Error(Namespace.TraceCategory, ex);
					throw;
				}
			}
		}

		#endregion Methods
	}
}

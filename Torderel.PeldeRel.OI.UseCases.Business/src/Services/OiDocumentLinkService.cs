/*
 * Builds link information for archived documents and handles outdated "SAPERIONLINK" hyperlinks in
 * open office documents. GetDocumentLinkInfo and the two Outlook methods produce a display name
 * plus either an exported file or a DLK file in the temporary links folder.
 * ConvertLegacyDocumentLinks filters the document's links with CheckForSaperionLink and takes each
 * one from leaf XhDoc to leaf document to root XhDoc to root document. It then rewrites the link
 * to a "DMS:" address and pushes the changed adapters back through UpdateDocumentLinks.
 * ProcessLegacyDocumentLinks instead exports each linked sub-document as a read-only file, stores
 * the changed links in UseCaseData and updates the document from that list. Collaborating services
 * are resolved lazily and cached in fields, and the tenant check result is cached in _bdoContext
 * for the instance's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using Torderel.PeldeRel.AppComponents.Interfaces;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Extensions;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Saperion;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Data;

namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
	// DEV-NOTE: annotation is required because of automatic service registration mechanism
	[DmsServiceAttribute(typeof(IOiDocumentLinkService))]
	public sealed class OiDocumentLinkService : IOiDocumentLinkService
	{
		/// <summary>
		/// Used only in the confirmation text, which multiplies nothing: it states the per-link
		/// duration as a fixed figure.
		/// </summary>
		private const int DurationOfLinkConverion = 2; // 2 seconds per document-link
		/// <summary>
		/// Includes the colon, unlike the prefix test in CheckForSaperionLink, so a tooltip
		/// starting "SAPERIONLINK" without a colon is selected as a legacy link but yields no XhDoc
		/// and is then skipped.
		/// </summary>
		private const string SaperionLinkPattern = @"SAPERIONLINK:";
		/// <summary>
		/// The conversion progress bar appears only for more than this many links, so 6 links show
		/// it and 5 do not.
		/// </summary>
		private const int CountForProgress = 5; // über 5 Verlinkungen soll eine Fortschrittsanzeige laufen
		private IOiUiMessageService _messageService;
		private IDocumentHandler _documentHandler;
		private IOiDocumentService _oiDocumentService;
		private IOiDocumentServicesProvider _oiDocServicesProvider;
		private IOiFileAndDirectoryService _fileAndDirectoryService;
		private IOiContinousProgress _continousProgress;
		private IDmsDocumentPropertyAccess _documentPropertyAccess;
		/// <summary>
		/// Null until BdoActiv first runs; afterwards it fixes which root-lookup path
		/// GetRootDocumentFromLeafDocument uses for this instance.
		/// </summary>
		private bool? _bdoContext;

		/// <inheritdoc />
		public OiDocumentLinkInfo GetDocumentLinkInfo(IDmsDocument document)
		{
			// Checked before the recorder scope is opened, because the scope reads
			// document.Subject.
			if (document == null)
			{
				throw new ArgumentNullException(nameof(document), @"NO DMS-document given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusiness2Module.GetDocumentLinkInfo, document.Subject))
			{
				// CreateAddress throws when UniqueDocId is empty, so a document without it never
				// gets link info.
				var result = new OiDocumentLinkInfo
				{
					DisplayName = CreateDisplayName(document),
					Address = CreateAddress(document),
					ToolTipText = CreateToolTipText(document)
				};

				scope.SetScopeReturnValue($@"link-info = {result}");

				return result;
			}
		}

		/// <inheritdoc />
		public void ConvertLegacyDocumentLinks(OiDocument oiDocument)
		{
			if (oiDocument == null)
			{
				throw new ArgumentNullException(nameof(oiDocument), @"NO OI-document given!");
			}

			if (oiDocument.DocumentAdapter == null)
			{
				throw new MemberAccessException(@"NO document-adapter given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusiness2Module.ConvertLegacyDocumentLinks))
			{
				// Declared outside the try so the finally block can dispose the bar on every exit
				// path, including an exception.
				IOiProgress<string> progress = null;
				IReadOnlyCollection<IOfficeDocumentLinkAdapter> linksToDispose = null;

				try
				{
					// Verlinkungen abfragen
					var saperionLinks = oiDocument.DocumentAdapter.GetDocumentLinks(CheckForSaperionLink);
					scope.RecordInformation(@"Saperion-Links = " + (saperionLinks?.Count.ToString(CultureInfo.CurrentCulture) ?? @"<null>"));

					// An empty or null result ends the method without a prompt, a progress bar or
					// any disposal.
					if (saperionLinks == null || saperionLinks.Count <= 0)
					{
						return;
					}

					linksToDispose = saperionLinks;

					// When the user answers anything but Yes, nothing is converted but the
					// adapters are still disposed below.
					if (ConfirmSaperionLinksConversion(oiDocument, saperionLinks) == OiMessageResult.Yes)
					{
						if (saperionLinks.Count > CountForProgress)
						{
							progress = ContinousProgress.ShowContinousProgressBar(@"Verlinkungen werden konvertiert...", 1).AsOiProgress();
						}

						// Marks each successfully converted adapter as Modified; failed links stay
						// unmodified and are counted as not converted later.
						ConvertSaperionLinksIntoDlkLinks(oiDocument, saperionLinks, progress);
						scope.RecordInformation(@"Saperion-links CONVERTED!");

						progress?.Report(@"Verlinkungen in der Office-Anwendung werden aktualisiert...");
						// Must run after the conversion so the office application receives the new
						// addresses and tooltips.
						oiDocument.DocumentAdapter.UpdateDocumentLinks(saperionLinks);
						scope.RecordInformation(@"Saperion-links UPDATED!");

						// Compares the Modified count with the total to choose between a success
						// report and a warning.
						ShowResultOfSaperionLinkConversion(saperionLinks, progress);
						scope.RecordInformation(@"Saperion-links-conversion FINISHED!");
					}

					// Reached both after conversion and after a declined prompt; the adapters are
					// not used afterwards.
					DisposeDocumentLinkAdapters(saperionLinks);
					linksToDispose = null;
					scope.RecordInformation(@"doc-link-adapter DISPOSED!");
				}
				catch (Exception ex) when (!ex.IsSystemException())
				{
					DmsRecorder.RecordError(Reasons.Debug, OpCodes.UseCaseBusiness2Module.ConvertLegacyDocumentLinks, null,
						ex);

					throw new OiUseCaseException(
						$@"Bei der Konvertierung der bestehenden OI3-Verlinkungen im Dokument {
							oiDocument.DocumentAdapter.Name
						} ist ein schwerwiegender Fehler aufgetreten." +
						$@"
Bitte beenden Sie die Anwendung {
							oiDocument.ApplicationAdapter.ApplicationName
						}, starten sie dann neu und wiederholen den Vorgang.", ex);
				}
				finally
				{
					(progress as IDisposable)?.Dispose();
					DisposeDocumentLinkAdapters(linksToDispose);
				}
			}
		}

		/// <inheritdoc />
		public OiOutlookDocumentLinkInfo GetOutlookDocumentLinkInfo(OiDocument oiDocument, IDmsDocument documentToLink)
		{
			if (oiDocument == null)
			{
				throw new ArgumentNullException(nameof(oiDocument), @"NO OI-document given!");
			}

			if (documentToLink == null)
			{
				throw new ArgumentNullException(nameof(documentToLink), @"NO document to link given!");
			}

			if (oiDocument.Profile == null)
			{
				throw new MemberAccessException(@"NO OI-profile in OI-doc given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusiness2Module.GetOutlookDocumentLinkInfo, @"target = " + documentToLink.Subject))
			{
				// Records how far the method got so the error message can report it: 1 means the
				// profile cast or its logging failed, 5 means the display name or the leaf lookup
				// failed, and 10 means the export or the DLK write failed.
				int statusCode = 1;
				try
				{
					// The profile must be an OiProfileInsert; any other profile type makes this
					// cast throw.
					var profile = (OiProfileInsert)oiDocument.Profile;
					scope.RecordInformation($@"AttachAsOriginalFile = {profile.AttachAsOriginalFile}");

					statusCode = 5;
					var result = new OiOutlookDocumentLinkInfo { DisplayName = CreateDisplayName(documentToLink) };

					// Fetched in both branches, but only the original-file branch uses it;
					// position 1 is the first leaf of the root document.
					var firstLeafDocument = DocumentHandler.GetSubDocumentByLeafPosition(documentToLink, 1);
					scope.RecordInformation($@"leaf-doc retrieved on pos. 1 = {(firstLeafDocument != null ? @"OK" : @"<null>")}");

					statusCode = 10;

					// Either the first sub-document's file is attached as it is, or a DLK file
					// named after the display name is attached.
					if (profile.AttachAsOriginalFile)
					{
						if (firstLeafDocument != null)
						{
							ExportSubDocumentWithFileName(firstLeafDocument, result);
							statusCode = 15;
						}
						else
						{
							throw new OiUseCaseException(
								$@"Für das angegebene Root-Dokument '{
									documentToLink.Subject
								}' " + $@"konnte kein Teildokument an der Position {1} ermittelt werden.");
						}
					}
					else
					{
						// The DLK file name comes from result.DisplayName, which is why the
						// display name is set before this call.
						CreateDlkLinkFromSubDocumentWithFileName(documentToLink, result);
						statusCode = 20;
					}

					return result;
				}
				catch (Exception ex) when (!ex.IsSystemException())
				{
					DmsRecorder.RecordError(Reasons.Debug, OpCodes.UseCaseBusiness2Module.GetOutlookDocumentLinkInfo, null,
						ex);

					throw new OiUseCaseException(
						@"Bei der Aufbereitung der Informationen für den Anhang" +
						@" an das aktuelle Outlook-Element, ist ein schwerwiegender Fehler aufgetreten." + '\n' +
						$@"Statuscode = {statusCode}", ex);
				}
			}
		}

		/// <inheritdoc />
		public OiOutlookDocumentLinkInfo GetOutlookSubDocumentLinkInfoAsFile(IDmsDocument subDocument)
		{
			if (subDocument == null)
			{
				throw new ArgumentNullException(nameof(subDocument), @"NO sub-document given!");
			}

			// The display name and the export file name are both taken from this path, so an empty
			// path is rejected before any scope is opened.
			if (string.IsNullOrEmpty(subDocument.FileFullName))
			{
				throw new MemberAccessException(@"NO file-fullname of sub-document given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusiness2Module.GetOutlookSubDocumentLinkInfoAsFile, subDocument.FileFullName))
			{
				// Only the file name part is kept, e.g. a FileFullName of "C:\a\Report.pdf" gives
				// "Report.pdf", and the export keeps that name.
				var result = new OiOutlookDocumentLinkInfo { DisplayName = Path.GetFileName(subDocument.FileFullName) };

				ExportSubDocumentWithFileName(subDocument, result);

				scope.SetScopeReturnValue(result.ToString());

				return result;
			}
		}

		/// <inheritdoc />
		public void ProcessLegacyDocumentLinks(OiDocument oiDocument, IDmsDocument rootDocument)
		{
			if (oiDocument == null)
			{
				throw new ArgumentNullException(nameof(oiDocument), @"NO OI-document given!");
			}

			if (rootDocument == null)
			{
				throw new ArgumentNullException(nameof(rootDocument), @"NO root-document given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.Debug,
				OpCodes.UseCaseBusiness2Module.ProcessLegacyDocumentLinks, "subject = '" + rootDocument.Subject + @"'"))
			{
				// Unlike ConvertLegacyDocumentLinks, this path asks no question, always shows a
				// progress bar, and reports failures to the user instead of rethrowing them.
				try
				{
					// Verlinkungen abfragen
					var saperionLinks = oiDocument.DocumentAdapter.GetDocumentLinks(CheckForSaperionLink);
					scope.RecordInformation(@"Saperion-Links = " + (saperionLinks?.Count.ToString(CultureInfo.CurrentCulture) ?? @"<null>"));

					if (saperionLinks == null || saperionLinks.Count <= 0)
					{
						return;
					}

					using (var progress = ContinousProgress.ShowContinousProgressBar("Veraltete Verlinkungen werden exportiert...", 0))
					{
						try
						{
							// export
							ExportLinkedSubDocuments(oiDocument, saperionLinks, progress);
							scope.RecordInformation(@"LINKED-sub-docs are EXPORTED!");

							// update links in office-document
							if (oiDocument.UseCaseData.OiDocumentLegacyLinks != null &&
								oiDocument.UseCaseData.OiDocumentLegacyLinks.Count > 0)
							{
								scope.RecordInformation(
									$@"UPDATING {oiDocument.UseCaseData.OiDocumentLegacyLinks.Count} hyper-links...");
								progress?.AsOiProgress().Report(@"Aktualisieren der Verlinkungen im Dokument...");

								oiDocument.DocumentAdapter.UpdateDocumentLinks(oiDocument.UseCaseData.OiDocumentLegacyLinks);

								scope.RecordInformation(
									$@"'{oiDocument.UseCaseData.OiDocumentLegacyLinks.Count}' hyper-links UPDATED!");
							}
						}
						catch
						{
							progress.AsOiProgress().SetFailureState();
							throw;
						}

						progress.AsOiProgress().SetSuccessStatus();
					}
				}
				catch (Exception ex) when (!ex.IsSystemException())
				{
					DmsRecorder.RecordError(Reasons.Debug, OpCodes.UseCaseBusiness2Module.ProcessLegacyDocumentLinks,
						null, ex);

					// The exception is swallowed after this message, so callers continue as if the
					// method had returned normally.
					MessageService.ShowErrorMessage(
						@"In dem aktuellen Dokument '" + rootDocument.Subject + @"' befinden sich noch veraltete " +
						@"Verlinkungen.
Um diese Verlinkungen öffnen zu können, müssen die verlinkten Teildokumente aus PELDEREL classic exportiert werden. " +
						@"Dabei ist ein Fehler (Exception) aufgetreten.
" + @"Entsprechend können Sie die veralteten Verlinkungen im Dokument nicht öffnen.
" +
						@"
" + @"Sie können die veralteten Verlinkungen löschen und durch neue Verlinkungen ersetzen.
" +
						@"Möglicherweise lässt sich das Problem auch beheben durch Schließen und erneutes Öffnen des Dokuments.
" +
						@"
" + @"Nachfolgend der Fehlertext der aufgetretenen Exception:
" + ex.Message);
				}
			}
		}

		/// <inheritdoc />
		public string CreateDlkLinkFileFromDmsDocument(IDmsDocument dmsDocument)
		{
			if (dmsDocument == null)
			{
				throw new ArgumentNullException(nameof(dmsDocument), @"NO DMS-document given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusiness2Module.CreateDlkLinkFileFromDmsDocument, "subject = '" + dmsDocument.Subject + "'"))
			{
				try
				{
					// The subject is preferred as the file name; the UniqueDocId is used only when
					// the subject is null or empty.
					string fileNameToUse;

					// determine file-name based on document-subject or XHDOC
					if (string.IsNullOrEmpty(dmsDocument.Subject))
					{
						fileNameToUse = dmsDocument.UniqueDocId;
					}
					else
					{
						fileNameToUse = dmsDocument.Subject;
					}

					// create destination-filename
					string fullFilename = FileAndDirectoryService.GetOiTemporaryLinksPath();
					scope.RecordInformation(@"destination-path = " + fullFilename);

					// Invalid file-name characters are handled by the file service before ".DLK"
					// is appended, e.g. a subject "Offer 12" gives "Offer 12.DLK" in the temporary
					// links folder.
					fileNameToUse = FileAndDirectoryService.GuardInvalidFileNameCharacters(fileNameToUse) + @".DLK";
					scope.RecordInformation(@"basic filename = " + fileNameToUse);

					fullFilename = Path.Combine(fullFilename, fileNameToUse);
					scope.RecordInformation(@"destination-file = " + fullFilename);

					// write the DLK-file
					OiDlkFileWriter.WriteDlkLink(dmsDocument, fullFilename);
					scope.RecordInformation($@"DLK-link {fullFilename} written");

					scope.SetScopeReturnValue($@"DLK-filename = '{fullFilename}'");

					return fullFilename;
				}
				catch (Exception ex) when (!ex.IsSystemException())
				{
					DmsRecorder.RecordError(Reasons.Debug, OpCodes.UseCaseBusiness2Module.CreateDlkLinkFileFromDmsDocument,
						null, ex);

					throw new OiUseCaseException(
						$@"Beim Erzeugen der DLK-Datei für das DMS-Dokument '{dmsDocument.Subject}' " +
						@"ist ein schwerwiegender Fehler (Exception) aufgetreten." + '\n' + '\n' + @"Fehlerdetails:" + '\n' +
						$@"{ex}");
				}
			}
		}

		#region private Helper-Functions

		/// <summary>
		/// Each service property resolves its service on first use and caches it; if the provider
		/// returns null, the lookup is repeated on the next access.
		/// </summary>
		private IOiUiMessageService MessageService => _messageService ?? (_messageService = DmsServiceProvider.GetService<IOiUiMessageService>());

		private IDocumentHandler DocumentHandler => _documentHandler ?? (_documentHandler = DmsServiceProvider.GetService<IDocumentHandler>());

		private IOiDocumentService OiDocumentService => _oiDocumentService ?? (_oiDocumentService = DmsServiceProvider.GetService<IOiDocumentService>());

		private IOiDocumentServicesProvider OiDocumentServicesProvider => _oiDocServicesProvider ?? (_oiDocServicesProvider = DmsServiceProvider.GetService<IOiDocumentServicesProvider>());

		private IOiFileAndDirectoryService FileAndDirectoryService => _fileAndDirectoryService ?? (_fileAndDirectoryService = DmsServiceProvider.GetService<IOiFileAndDirectoryService>());

		private IOiContinousProgress ContinousProgress => _continousProgress ?? (_continousProgress = DmsServiceProvider.GetService<IOiContinousProgress>());

		private IDmsDocumentPropertyAccess DocumentPropertyAccess => _documentPropertyAccess ?? (_documentPropertyAccess = DmsServiceProvider.GetService<IDmsDocumentPropertyAccess>());

		/// <summary>
		/// Joins the document number and the subject with an underscore, using "&lt;leer&gt;" for
		/// either missing part.
		/// </summary>
		private string CreateDisplayName(IDmsDocument document)
		{
			if (document == null)
			{
				throw new ArgumentNullException(nameof(document), $@"NO DMS-document given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.UseCaseBusiness2Module.CreateDisplayName))
			{
				string docNumber = null;

				// The CtxtDocument parameter holds the archive table name; it decides which
				// property holds the document number.
				string ddcName = document.GetParameterValue(@"CtxtDocument");
				scope.RecordInformation(@"DDC = " + ddcName);
				if (!string.IsNullOrEmpty(ddcName))
				{
					// The test is case-insensitive, e.g. a context "X_I_BELEG_2" reads BELEG_NR,
					// while any other non-empty context reads DOKU_NR.
					string propertyName = ddcName.ToUpper(CultureInfo.CurrentCulture).Contains(@"I_BELEG".ToUpper(CultureInfo.CurrentCulture)) ? @"BELEG_NR" : @"DOKU_NR";
					scope.RecordInformation(@"doc-number-property = " + propertyName);

					docNumber = document.Properties.GetPropertyValue(propertyName);
					scope.RecordInformation(@"doc-number = " + docNumber);
				}

				// Example: number "4711" and subject "Offer" give "4711_Offer"; with an empty
				// context and subject "Offer" the result is "<leer>_Offer".
				var result = (docNumber ?? "<leer>") + "_" + (document.Subject ?? "<leer>");

				scope.SetScopeReturnValue(result);

				return result;
			}
		}

		/// <summary>
		/// Produces the "DMS:"-prefixed address used both for new link info and for converted
		/// legacy links.
		/// </summary>
		private string CreateAddress(IDmsDocument document)
		{
			if (document == null)
			{
				throw new ArgumentNullException(nameof(document), $@"NO DMS-document given!");
			}

			if (string.IsNullOrEmpty(document.UniqueDocId))
			{
				throw new MemberAccessException(@"NO UNIQUE_DOK_ID given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusiness2Module.CreateAddress, "unique-doc-id = " + document.UniqueDocId))
			{
				// Example: a UniqueDocId of "ABC" gives the address "DMS:ABC".
				var result = @"DMS:" + document.UniqueDocId;

				scope.SetScopeReturnValue(result);

				return result;
			}
		}

		private string CreateToolTipText(IDmsDocument document)
		{
			if (document == null)
			{
				throw new ArgumentNullException(nameof(document), $@"NO DMS-document given!");
			}

			return string.Empty;
		}

		/// <summary>
		/// Selects a link only when its address is non-empty and its tooltip starts with
		/// "SAPERIONLINK" in any letter case; a null adapter is never selected.
		/// </summary>
		private bool CheckForSaperionLink(IOfficeDocumentLinkAdapter documentLink)
		{
			bool result = false;

			if (documentLink != null)
			{
				using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusiness2Module.CheckForSaperionLink, documentLink.Address))
				{
					if (!string.IsNullOrEmpty(documentLink.Address) && !string.IsNullOrEmpty(documentLink.ToolTipText) &&
						documentLink.ToolTipText.ToUpper(CultureInfo.CurrentCulture).StartsWith(@"SAPERIONLINK"))
					{
						result = true;
					}
					else
					{
						// Logged for every rejected link, including links whose address is set but
						// whose tooltip does not match.
						scope.RecordInformation(@"address-field is empty in document-link!");
					}

					scope.SetScopeReturnValue($@"is Saperion-Link = {result}");
				}
			}

			return result;
		}

		/// <summary>
		/// Shows a yes/no question that prefixes message number 68 and uses "eine Verlinkung" for
		/// one link and the numeric count with the plural otherwise.
		/// </summary>
		private OiMessageResult ConfirmSaperionLinksConversion(OiDocument oiDocument,
			IReadOnlyCollection<IOfficeDocumentLinkAdapter> saperionLinks)
		{
			if (oiDocument == null)
			{
				throw new ArgumentNullException(nameof(oiDocument), @"NO OI-document given!");
			}

			if (saperionLinks == null)
			{
				throw new ArgumentNullException(nameof(saperionLinks), @"NO Saperion-links-collection given!");
			}

			if (oiDocument.DocumentAdapter == null)
			{
				throw new MemberAccessException(@"NO document-adapter given!");
			}

			// The question names the leaf parent document's subject, so that document must already
			// be known in UseCaseData.
			if (oiDocument.UseCaseData.LeafParentDocument == null)
			{
				throw new MemberAccessException(@"NO leaf-parent-document given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusiness2Module.ConfirmSaperionLinksConversion, oiDocument.DocumentAdapter.FullFileName))
			{
				string message =
					OiUiGlobals.Messages.MakeMessageNumber(OiUiGlobals.Messages.SaperionLinksConversionConfirmation) +
					"\n\n" +
					$"Das aktuelle Dokument '{oiDocument.UseCaseData.LeafParentDocument.Subject}' beinhaltet {(saperionLinks.Count == 1 ? @"eine" : saperionLinks.Count.ToString(CultureInfo.CurrentCulture))} veraltete" +
					$" {(saperionLinks.Count == 1 ? @"Verlinkung" : @"Verlinkungen")} zu DMS-Dokumenten." +
					"\nVeraltete Verlinkungen können durch aktuelle Verlinkungen automatisiert ersetzt werden." +
					"\nDer Vorgang dauert pro Verlinkung ca. " +
					string.Format("{0} Sekunden.\n\nMöchten Sie die veralteten Verlinkungen ",
						DurationOfLinkConverion) +
					@"durch aktuelle ersetzen?";

				var result = MessageService.ShowYesNoQuestionMessage(message);

				scope.SetScopeReturnValue($@"confirmation = {result}");

				return result;
			}
		}

		/// <summary>
		/// Convert sub-document all optional leaf document Saperion-links to PELDEREL links, which
		/// in turn reference the leaf-document in the root-document
		/// </summary>
		/// <param name="oiDocument">the OI-document</param>
		/// <param name="saperionLinks">all Saperion-links to convert</param>
		/// <param name="progress">the progress reporter</param>
		private void ConvertSaperionLinksIntoDlkLinks(OiDocument oiDocument,
			IReadOnlyCollection<IOfficeDocumentLinkAdapter> saperionLinks, IOiProgress<string> progress)
		{
			if (oiDocument == null)
			{
				throw new ArgumentNullException(nameof(oiDocument), @"NO OI-document given!");
			}

			if (saperionLinks == null)
			{
				throw new ArgumentNullException(nameof(saperionLinks), @"NO Saperion-links-collection given!");
			}

			if (oiDocument.DocumentAdapter == null)
			{
				throw new MemberAccessException(@"NO document-adapter given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusiness2Module.ConvertSaperionLinksIntoDlkLinks, oiDocument.DocumentAdapter.FullFileName))
			{
				IList<string> errorNames = null;

				scope.RecordInformation(
					$@"Umsetzung der OI3-Links nach DLK-Links beginnt für {saperionLinks.Count} OI3-Links");

				int count = 0;
				foreach (var saperionLink in saperionLinks)
				{
					count++;

					progress?.Report($@"Konvertierung Verlinkung ({count}) '{saperionLink.DisplayName}'...");

					scope.RecordInformation(
						$@"Konvertierung OI3-Link ({count}) '{saperionLink.DisplayName}' beginnt ...");

					try
					{
						// forward to corresponding root-document
						// 1) get XhDoc of linked leaf-document
						string leafDocXhDoc = GetLeafDocumentXhDocFromLink(saperionLink.ToolTipText);
						scope.RecordInformation(@"XhDoc des verlinkten TEIL-Dokumentes feststellen = " + leafDocXhDoc);

						// 2) load the leaf-document
						IDmsDocument leafDoc = null;
						IDmsDocument rootDoc = null;

						// A null or empty XhDoc skips loading, so neither document is found and
						// the link stays unchanged.
						if (!string.IsNullOrEmpty(leafDocXhDoc))
						{
							leafDoc = GetLeafDocumentFromXhDoc(oiDocument, leafDocXhDoc);
							scope.RecordInformation(@"XhDoc der AKTUELLEN Version des verlinkten TeilDokumentes feststellen = " + (leafDoc != null ? @"OK" : "<null>"));
						}

						if (leafDoc != null)
						{
							scope.RecordInformation(@"XhDoc der AKTUELLEN Version des verlinkten TeilDokumentes hat folgenden Wert = " + leafDoc.XhDoc);

							// The extracted XhDoc is uppercased, so an ignore-case comparison is
							// needed; the result only feeds the log and does not change what
							// happens next.
							if (string.Compare(leafDoc.XhDoc, leafDocXhDoc, StringComparison.OrdinalIgnoreCase) == 0)
							{
								scope.RecordInformation("OI3-Link zeigt auf aktuelle Revision des Teildokumentes!");
							}

							try
							{
								// 3) get parent-XhDoc of leaf-document
								rootDoc = GetRootDocumentFromLeafDocument(oiDocument, leafDoc);
								scope.RecordInformation(@"root-doc Zugriff = " + (rootDoc != null ? "OK" : @"<null>"));
							}
							finally
							{
								// 3a) close unnecessary docs
								DocumentHandler.CloseDocument(leafDoc);
								leafDoc.Dispose();
							}
						}

						if (rootDoc != null)
						{
							try
							{
								// 4) update current doc-link to link to the root-document
								UpdateCurrentDocumentLink(saperionLink, rootDoc);
								scope.RecordInformation(
									$@"Update OI3-Link zu DLK-Link ({count}) '{saperionLink.DisplayName}' durchgeführt!");
							}
							finally
							{
								// 4a) close unnecessary doc
								DocumentHandler.CloseDocument(rootDoc);
								rootDoc.Dispose();
							}
						}
					}
					catch (Exception ex) when (!ex.IsSystemException())
					{
						DmsRecorder.RecordError(Reasons.Debug, OpCodes.UseCaseBusiness2Module.ConvertSaperionLinksIntoDlkLinks, null, ex);

						if (errorNames == null)
						{
							errorNames = new List<string>();
						}

						errorNames.Add(saperionLink.DisplayName);
					}
				}
			}
		}

		/// <summary>
		/// Example: the tooltip "SaperionLink:ab12" is uppercased to "SAPERIONLINK:AB12" and yields
		/// "AB12"; text without the colon yields null.
		/// </summary>
		private string GetLeafDocumentXhDocFromLink(string toolTipText)
		{
			string result = null;

			// Throws for a null or empty tooltip; both callers catch this per link and skip it.
			if (string.IsNullOrEmpty(toolTipText))
			{
				throw new ArgumentNullException(nameof(toolTipText), @"NO tool-tip-text of Saperion-link");
			}

			string toolTipTextCaseless = toolTipText.ToUpper(CultureInfo.CurrentCulture);
			if (toolTipTextCaseless.StartsWith(SaperionLinkPattern))
			{
				result = toolTipTextCaseless.Substring(SaperionLinkPattern.Length);
			}

			return result;
		}

		private IDmsDocument GetLeafDocumentFromXhDoc(OiDocument oiDocument, string leafDocXhDoc)
		{
			if (oiDocument == null)
			{
				throw new ArgumentNullException(nameof(oiDocument), @"NO OI-document given!");
			}

			if (string.IsNullOrEmpty(leafDocXhDoc))
			{
				throw new ArgumentNullException(nameof(leafDocXhDoc), @"NO leaf-XHDOC given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusiness2Module.GetLeafDocumentFromXhDoc, leafDocXhDoc))
			{
				// The archive table is looked up from the XhDoc itself, not from the open
				// document's own context.
				string archiveTableName = OiDocumentService.GetArchiveTableName(oiDocument, leafDocXhDoc);
				scope.RecordInformation(@"DDC = " + archiveTableName);

				var result = CreateNewEmptyDmsDocument(archiveTableName);
				scope.RecordInformation(@"empty leaf-doc = " + (result != null ? @"OK" : @"<null>"));

				if (result != null)
				{
					// The empty document only becomes the leaf after its XhDoc is set and its
					// information is loaded from the archive.
					result.XhDoc = leafDocXhDoc;
					DocumentHandler.GetDmsDocumentInformation(result, false, true);
					scope.RecordInformation(@"leaf-document LOADED!");

					// Assigned after loading so LeafUid takes the XhDoc the loaded document
					// reports, which the caller compares with the requested one.
					result.LeafUid = result.XhDoc;
				}

				return result;
			}
		}

		private IDmsDocument GetRootDocumentFromLeafDocument(OiDocument oiDocument, IDmsDocument leafDocument)
		{
			IDmsDocument result = null;

			if (oiDocument == null)
			{
				throw new ArgumentNullException(nameof(oiDocument), @"NO OI-document given!");
			}

			if (leafDocument == null)
			{
				throw new ArgumentNullException(nameof(leafDocument), @"NO leaf-document given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusiness2Module.GetRootDocumentFromLeafDocument, leafDocument.XhDoc))
			{
				try
				{
					// A non-empty tenant suffix selects the query through the Saperion
					// application; otherwise a direct SQL query through the connection manager is
					// used.
					var rootXhDoc = BdoActiv() ? GetRootXhDocViaDatabaseOverSaperion(leafDocument) : GetRootXhDocViaDatabase(leafDocument);

					scope.RecordInformation(@"root-XHDOC = " + (rootXhDoc ?? "<null>"));

					if (!string.IsNullOrEmpty(rootXhDoc))
					{
						// The root document is created in the same archive table as the leaf,
						// since the table name is derived from the leaf's XhDoc.
						string archiveTableName = OiDocumentService.GetArchiveTableName(oiDocument, leafDocument.XhDoc);
						scope.RecordInformation(@"DDC = " + archiveTableName);

						result = CreateNewEmptyDmsDocument(archiveTableName);
						scope.RecordInformation(@"empty root-doc Create() = " + (result != null ? @"OK" : @"<null>"));

						// Returns null when no root XhDoc was found or no empty document could be
						// created; the caller then leaves the link unchanged.
						if (result != null)
						{
							result.XhDoc = rootXhDoc;
							DocumentHandler.GetDmsDocumentInformation(result, false, false);
							scope.RecordInformation($@"Auf root-doc '{rootXhDoc}' ('{result.Subject}') erfolgreich zugegriffen!");
						}
					}
					else
					{
						scope.RecordInformation(@"root-XHDOC konnte über SQL-ABFRAGE nicht ermittelt werden");
					}
				}
				catch (Exception ex) when (!ex.IsSystemException())
				{
					DmsRecorder.RecordError(Reasons.Debug, OpCodes.UseCaseBusiness2Module.GetRootDocumentFromLeafDocument, null, ex);

					// Any non-system failure in the lookup or the load is wrapped with the leaf
					// XhDoc; the conversion loop catches it per link.
					throw new OiUseCaseException($@"Es war nicht möglich für das Teildokument '{leafDocument.XhDoc}' das zugehörige Root-Dokument zu ermitteln.", ex);
				}
			}

			return result;
		}

		/// <summary>
		/// Caches on first call whether the Saperion session has a non-empty tenant suffix.
		/// </summary>
		private bool BdoActiv()
		{
			try
			{
				if (!_bdoContext.HasValue)
				{
					using (var session = DmsServiceProvider.GetService<ISaperionSession>())
					{
						if (!string.IsNullOrEmpty(session.TenantSuffix))
						{
							_bdoContext = true;
						}
						else
						{
							_bdoContext = false;
						}
					}
				}
			}
			finally
			{
				// If the session lookup throws on the first call, the exception still propagates,
				// but the cache is set to false, so later calls return false without asking the
				// session again.
				if (!_bdoContext.HasValue)
				{
					_bdoContext = false;
				}
			}

			return _bdoContext.Value;
		}

		private string GetRootXhDocViaDatabase(IDmsDocument leafDocument)
		{
			string result = null;

			if (leafDocument == null)
			{
				throw new ArgumentNullException(nameof(leafDocument), @"NO leaf-document given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusiness2Module.GetRootXhDocViaDatabase, @"leaf-XHDOC = " + leafDocument.XhDoc))
			{
				var connectionManager = DmsServiceProvider.GetService<IDmsDataModelConnectionManager>();
				if (connectionManager != null)
				{
					// The table name goes into the SQL text, where a parameter cannot stand for a
					// table name, so it is first limited to letters, digits, '_', '$' and '#'.
					string guardedArchiveTableName = GuardDocumentContext(leafDocument);

					// search for root-document
					using (var connection = connectionManager.GetConnectionHandler())
					{
						// Joins the archive table with xrevise on sysrowid = docrowid, takes the
						// row whose xdest is the leaf XhDoc, and keeps only rows with
						// sysindexstate at most 65000.
						string sqlCommand =
							@"select " + guardedArchiveTableName + @".xhdoc from " + guardedArchiveTableName + @", xrevise" +
							@" where " + guardedArchiveTableName + @".sysrowid = xrevise.docrowid and xrevise.xdest = @LEAFXHOC and " + guardedArchiveTableName + @".sysindexstate <= 65000";

						using (var sqlCom = new SqlCommand(sqlCommand, connection.SqlConnection, connection.SqlTransaction))
						{
							// The leaf XhDoc is passed as a parameter rather than written into the
							// SQL text.
							sqlCom.Parameters.AddWithValue(@"@LEAFXHOC", leafDocument.XhDoc);

							string leafXHDoc = leafDocument.XhDoc;
							scope.RecordInformation(@"xHDoc vom aktuellen Teildokument, welche zum Herausfinden der docrowid verwendet wird: " + leafXHDoc);

							using (var readerRoot = sqlCom.ExecuteReader(CommandBehavior.Default))
							{
								if (readerRoot.HasRows)
								{
									// Only the first row is read; further matches are ignored, and
									// a non-string first column leaves the result null.
									readerRoot.Read();

									result = readerRoot[0] as string;
								}
								else
								{
									scope.RecordInformation(
										@"SQL-Zugriff konnte kein RootDokument ermitteln - evtl. DMSDoc inzwischen gelöscht (reader has NO rows)!");

									// search for root-document-XHDOC with help of XRevise to evaluate reason for wrong behavior (else case of reader1 has no rows)
									using (var connection2 = connectionManager.GetConnectionHandler())
									{
										string sqlCommand2 =
											@"select DOCROWID, SYSTIMESTAMP from xrevise" +
											@" where xrevise.xdest = @LEAFXHOC";
										using (var sqlCom2 = new SqlCommand(sqlCommand2, connection2.SqlConnection, connection2.SqlTransaction))
										{
											sqlCom2.Parameters.AddWithValue(@"@LEAFXHOC", leafDocument.XhDoc);

											using (var readerCaseless = sqlCom2.ExecuteReader(CommandBehavior.Default))
											{
												if (readerCaseless.HasRows)
												{
													readerCaseless.Read();
													var docrowid = readerCaseless[@"DOCROWID"] as string;
													// A SYSTIMESTAMP that is not a DateTime falls back
													// to default(DateTime), which is logged as
													// "0001-01-01 00:00:00".
													var date = readerCaseless[@"SYSTIMESTAMP"] is DateTime
														? (DateTime)readerCaseless[@"SYSTIMESTAMP"]
														: default(DateTime);
													var dateString = date.ToString("yyyy-MM-dd HH:mm:ss");

													scope.RecordInformation(
														@"Die docrowid der XRevise hat folgenden Wert: " + (docrowid ?? @"<null> --> d.h. OI3-Link zeigt auf Teildokument mit alter XRevise-Struktur --> KEINE automatische Umsetzung des OI3-Link's möglich!!!"));
													scope.RecordInformation($@"Dieses Teildokument wurde am '{dateString}' erstellt/zuletzt revisioniert!");
												}
												else
												{
													scope.RecordInformation(@"reader2 has NO rows!");
												}
											}
										}
									}
								}
							}
						}
					}
				}
				else
				{
					scope.RecordInformation(@"ERROR: DMS-connection-manager = <null>");

					throw new OiUseCaseException(@"Der für den Datenbankzugriff erforderliche DMS-Connection-Manager konnte nicht ermittelt werden.");
				}

				scope.SetScopeReturnValue(@"root-XHDOC = " + (!string.IsNullOrEmpty(result) ? result : @"<null>"));
			}

			return result;
		}

		private string GetRootXhDocViaDatabaseOverSaperion(IDmsDocument leafDocument)
		{
			string result = null;

			if (leafDocument == null)
			{
				throw new ArgumentNullException(nameof(leafDocument), @"NO leaf-document given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusiness2Module.GetRootXhDocViaDatabase, @"leaf-XHDOC = " + leafDocument.XhDoc))
			{
				var app = DmsServiceProvider.GetService<ISaperionApplication>();
				if (app != null)
				{
					string guardedArchiveTableName = GuardDocumentContext(leafDocument);
					string tenantSuffix;
					using (var session = DmsServiceProvider.GetService<ISaperionSession>())
					{
						tenantSuffix = session.TenantSuffix;
					}

					// The tenant suffix is appended to the table name, and single quotes in the
					// XhDoc are doubled, e.g. "A'B" becomes "A''B" inside the literal.
					string sqlStatement = "@SELECT[*] FROM " + guardedArchiveTableName + tenantSuffix + " " +
					                      "WHERE SYSINDEXSTATE <= 65000 AND SYSROWID IN(SELECT DOCROWID FROM XREVISE WHERE XDEST = '" +
					                      (leafDocument.XhDoc ?? string.Empty).Replace("'", "''") + "')";
					scope.RecordInformation("sqlStatement: " + sqlStatement);

					using (var curs = app.SelectSql(guardedArchiveTableName, sqlStatement))
					{
						// Exactly one matching row is required; zero or several matches leave the
						// result null.
						if (curs != null && curs.Count == 1 && curs.First())
						{
							scope.RecordInformation($@"cursor-count: {curs.Count}");
							using (var doc = curs.Document)
							{
								if (doc != null)
								{
									// The root's identifier is read from the cursor document's
									// HexUid rather than from a table column.
									result = doc.HexUid;
									scope.RecordInformation("XHDOC: " + result);
								}
							}
						}
						else
						{
							scope.RecordInformation("SQL-Query over Saperion has no result!");
						}
					}
				}
				else
				{
					scope.RecordInformation(@"ERROR: SaperionApplicaton = <null>");

					throw new OiUseCaseException(@"Der für den Datenbankzugriff erforderliche SaperionApplication-Zugriff konnte nicht ermittelt werden.");
				}

				scope.SetScopeReturnValue(@"root-XHDOC = " + (!string.IsNullOrEmpty(result) ? result : @"<null>"));
			}

			return result;
		}

		/// <summary>
		/// Returns the CtxtDocument parameter only when it is non-empty and made up solely of
		/// letters, digits, '_', '$' and '#'.
		/// </summary>
		private string GuardDocumentContext(IDmsDocument document)
		{
			if (document == null)
			{
				throw new ArgumentNullException(nameof(document), @"NO document given! (<null>)");
			}

			string result = document.GetParameterValue(@"CtxtDocument");
			if (string.IsNullOrEmpty(result))
			{
				throw new DmsDataAccessException("NO document-context set!");
			}

			foreach (char character in result)
			{
				// Example: "ARCHIV_1" passes, while "ARCHIV-1" or a name with a space throws
				// DmsDataAccessException.
				if (!char.IsLetterOrDigit(character) && character != '_' && character != '$' && character != '#')
				{
					throw new DmsDataAccessException("INVALID document-context set!");
				}
			}

			return result;
		}

		private void UpdateCurrentDocumentLink(IOfficeDocumentLinkAdapter currentDocLink, IDmsDocument rootDocument)
		{
			if (currentDocLink == null)
			{
				throw new ArgumentNullException(nameof(currentDocLink), @"NO current document-link given!");
			}

			if (rootDocument == null)
			{
				throw new ArgumentNullException(nameof(rootDocument), @"NO root-document given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusiness2Module.UpdateCurrentDocumentLink, $@"doc-link {currentDocLink.DisplayName} | root-XHDOC = {rootDocument.XhDoc}"))
			{
				// The new tooltip no longer starts with "SAPERIONLINK", so CheckForSaperionLink
				// will not select this link again.
				currentDocLink.ToolTipText = @"Verlinkung wurde aktualisiert.";
				// Throws when the root document has no UniqueDocId; the conversion loop then
				// leaves this link unmodified.
				currentDocLink.Address = CreateAddress(rootDocument);
				// Modified is what ShowResultOfSaperionLinkConversion counts as a successful
				// conversion.
				currentDocLink.Modified = true;

				scope.RecordInformation($@"doc-link = {currentDocLink}");
			}
		}

		/// <summary>
		/// Create empty DMS-document in the DDC specified by the given ddcName
		/// </summary>
		/// <param name="ddcName">the DDC-name</param>
		/// <returns>the new DMS-document instance</returns>
		private IDmsDocument CreateNewEmptyDmsDocument(string ddcName)
		{
			return OiDocumentServicesProvider.CreateNewEmptyDmsDocument(ddcName);
		}

		private void ExportSubDocumentWithFileName(IDmsDocument documentToLink, OiOutlookDocumentLinkInfo outlookDocInfo)
		{
			if (documentToLink == null)
			{
				throw new ArgumentNullException(nameof(documentToLink), @"NO document to link given!");
			}

			if (outlookDocInfo == null)
			{
				throw new ArgumentNullException(nameof(outlookDocInfo), @"NO Outlook-doc-info given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusiness2Module.ExportSubDocumentWithFileName, @"to export = " + documentToLink.Subject))
			{
				// The export target is always the temporary links folder, with the sub-document's
				// original file name.
				string fullFilename = FileAndDirectoryService.GetOiTemporaryLinksPath();
				scope.RecordInformation(@"destination-path = " + fullFilename);

				scope.RecordInformation(@"basic sub-doc-fullname = " + documentToLink.FileFullName);

				string tempString = Path.GetFileName(documentToLink.FileFullName);

				if (!string.IsNullOrEmpty(tempString))
				{
					fullFilename = Path.Combine(fullFilename, tempString);
					scope.RecordInformation(@"destination-file = " + fullFilename);

					// export sub-document with original file-name
					DocumentHandler.ExportSubDocument(documentToLink, fullFilename);
					scope.RecordInformation(@"sub-doc EXPORTED");

					outlookDocInfo.FullFileName = fullFilename;
				}
				else
				{
					scope.RecordInformation(@"ERROR: could NOT retrieve filename for export!");

					throw new OiUseCaseException("Für das Teildokument '" + documentToLink.XhDoc + $@"' konnte anhand des vorhandenen Dateinamens '{documentToLink.FileFullName}' kein gültiger Name für den Exportvorgang ermittelt werden.");
				}

				scope.SetScopeReturnValue(@"resulting export-filename = " + (outlookDocInfo.FullFileName ?? @"<leer>"));
			}
		}

		private void CreateDlkLinkFromSubDocumentWithFileName(IDmsDocument documentToLink, OiOutlookDocumentLinkInfo outlookDocInfo)
		{
			if (documentToLink == null)
			{
				throw new ArgumentNullException(nameof(documentToLink), @"NO document to link given!");
			}

			if (outlookDocInfo == null)
			{
				throw new ArgumentNullException(nameof(outlookDocInfo), @"NO Outlook-doc-info given!");
			}

			// The DLK file name is built from the display name, so a display name must already be
			// set.
			if (string.IsNullOrEmpty(outlookDocInfo.DisplayName))
			{
				throw new MemberAccessException(@"NO display-name given for DLK-file");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusiness2Module.CreateDlkLinkFromSubDocumentWithFileName, $@"DLK-base = {documentToLink.Subject}"))
			{
				// build destination-file-name incl. path
				string fullFilename = GetDlkDestinationFileName(documentToLink, outlookDocInfo, scope);
				scope.RecordInformation(@"destination-file = " + fullFilename);

				// create DLK-file with original file-name,
				OiDlkFileWriter.WriteDlkLink(documentToLink, fullFilename);
				scope.RecordInformation($@"DLK-link {fullFilename} written");

				outlookDocInfo.FullFileName = fullFilename;

				scope.SetScopeReturnValue(@"resulting export-filename = " + (outlookDocInfo.FullFileName ?? @"<leer>"));
			}
		}

		/// <summary>
		/// Places "&lt;guarded display name&gt;.DLK" in the temporary links folder, e.g. display
		/// name "4711_Offer" gives "4711_Offer.DLK".
		/// </summary>
		private string GetDlkDestinationFileName(IDmsDocument documentToLink, OiOutlookDocumentLinkInfo outlookDocInfo,
			IRecorderScope scope)
		{
			if (documentToLink == null)
			{
				throw new ArgumentNullException(nameof(documentToLink), @"NO document to link given!");
			}

			if (outlookDocInfo == null)
			{
				throw new ArgumentNullException(nameof(outlookDocInfo), @"NO Outlook-doc-info given!");
			}

			if (scope == null)
			{
				throw new ArgumentNullException(nameof(scope), @"NO trace-scope given!");
			}

			string fullFilename = FileAndDirectoryService.GetOiTemporaryLinksPath();
			scope.RecordInformation(@"destination-path = " + fullFilename);

			string tempString = FileAndDirectoryService.GuardInvalidFileNameCharacters(outlookDocInfo.DisplayName) + @".DLK";
			if (string.IsNullOrEmpty(tempString))
			{
				tempString = documentToLink.XhDoc + @".DLK";
			}

			scope.RecordInformation(@"basic filename = " + tempString);

			fullFilename = Path.Combine(fullFilename, tempString);
			scope.RecordInformation(@"destination-file = " + fullFilename);

			return fullFilename;
		}

		/// <summary>
		/// dispose passed document-link-adapters
		/// </summary>
		/// <param name="documentLinks">the list of document-link-adapters to dispose</param>
		private void DisposeDocumentLinkAdapters(IReadOnlyCollection<IOfficeDocumentLinkAdapter> documentLinks)
		{
			// Null adapters inside the collection are tolerated through the null-conditional
			// calls.
			using (var scope = DmsRecorder.RecordScope(Reasons.Debug,
				OpCodes.UseCaseBusiness2Module.DisposeDocumentLinkAdapters))
			{
				if (documentLinks != null && documentLinks.Count > 0)
				{
					scope.RecordInformation($@"disposing {documentLinks.Count} adapters...");

					foreach (var linkAdapter in documentLinks)
					{
						scope.RecordInformation(@"disposing " + linkAdapter?.DisplayName);

						linkAdapter?.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// Exports each legacy link's sub-document and redirects that link to the exported file;
		/// per-link failures are recorded and skipped.
		/// </summary>
		private void ExportLinkedSubDocuments(OiDocument oiDocument,
			IReadOnlyCollection<IOfficeDocumentLinkAdapter> saperionLinks, IDisposable progress)
		{
			if (oiDocument == null)
			{
				throw new ArgumentNullException(nameof(oiDocument), @"NO OI-document given!");
			}

			if (saperionLinks == null)
			{
				throw new ArgumentNullException(nameof(saperionLinks), @"NO legacy-links given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusiness2Module.ExportLinkedSubDocuments, $@"number of links = {saperionLinks.Count}"))
			{
				IList<IOfficeDocumentLinkAdapter> workedOnLinks = null;

				// iterate of legacy-document-links
				foreach (var saperionLink in saperionLinks)
				{
					try
					{
						// tell progress the next action
						progress?.AsOiProgress().Report("Exportiere Verlinkung\n'" + saperionLink.DisplayName + @"'...");

						// Links whose tooltip lacks the exact "SAPERIONLINK:" prefix yield null
						// and are passed over without a log of failure.
						string leafXhDoc = GetLeafDocumentXhDocFromLink(saperionLink.ToolTipText);
						scope.RecordInformation(@"leaf-XHDOC = " + leafXhDoc);

						if (!string.IsNullOrEmpty(leafXhDoc))
						{
							// retrieve sub-document
							var subDoc = LoadSubDocumentByXhDoc(oiDocument, leafXhDoc);
							scope.RecordInformation($@"sub-document '{leafXhDoc}' LOADED!");

							var outlookDocInfo = new OiOutlookDocumentLinkInfo
							{
								Address = saperionLink.Address,
								DisplayName = saperionLink.DisplayName,
								ToolTipText = saperionLink.ToolTipText
							};

							try
							{
								// export the sub-document with the original file-name and remember it in the doc-info
								ExportSubDocumentWithFileName(subDoc, outlookDocInfo);
								scope.RecordInformation($@"sub-doc EXPORTED '{outlookDocInfo.FullFileName}'");

								// The exported copy is made read-only after the export, so the file
								// must exist at this point or SetReadOnlyAttribute throws.
								SetReadOnlyAttribute(outlookDocInfo.FullFileName);
								scope.RecordInformation(@"READ-ONLY attrib SET for " + outlookDocInfo.FullFileName);

								// update document-link
								saperionLink.Address = outlookDocInfo.FullFileName;
								saperionLink.Modified = true;

								if (workedOnLinks == null)
								{
									workedOnLinks = new List<IOfficeDocumentLinkAdapter>();
								}

								workedOnLinks.Add(saperionLink);
							}
							finally
							{
								if (subDoc != null)
								{
									// close sub-document
									DocumentHandler.CloseDocument(subDoc);
									subDoc.Dispose();
									scope.RecordInformation(@"sub-doc CLOSED and DISPOSED!");
								}
							}
						}
					}
					catch (Exception ex) when (!ex.IsSystemException())
					{
						DmsRecorder.RecordError(Reasons.Debug, OpCodes.UseCaseBusiness2Module.ExportLinkedSubDocuments, null, ex);
					}
				}

				// Only a non-empty list is stored; when nothing was exported, UseCaseData keeps
				// its earlier value.
				if (workedOnLinks != null && workedOnLinks.Count > 0)
				{
					// remember all file-mapped links
					progress?.AsOiProgress().Report($@"'{workedOnLinks.Count}' Verlinkungen exportiert.");

					// The cast succeeds because the list is always created as a List, which
					// implements IReadOnlyList.
					oiDocument.UseCaseData.OiDocumentLegacyLinks = (IReadOnlyList<IOfficeDocumentLinkAdapter>)workedOnLinks;

					scope.RecordInformation(
						$@"link-info SET -> {oiDocument.UseCaseData.OiDocumentLegacyLinks.Count} links!");
				}
				else
				{
					progress?.AsOiProgress().Report($@"'Keine' Verlinkung exportiert.");

					scope.RecordInformation(@"WARNING: NO link-information RETRIEVED!");
				}
			}
		}

		/// <summary>
		/// Unlike GetLeafDocumentFromXhDoc, the archive table comes from the open document's own
		/// chain of documents and LeafUid is not set.
		/// </summary>
		private IDmsDocument LoadSubDocumentByXhDoc(OiDocument oiDocument, string leafXhDoc)
		{
			if (oiDocument == null)
			{
				throw new ArgumentNullException(nameof(oiDocument), @"NO OI-document given!");
			}

			if (string.IsNullOrEmpty(leafXhDoc))
			{
				throw new ArgumentNullException(nameof(leafXhDoc), @"NO leaf-XHDOC given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusiness2Module.LoadSubDocumentByXhDoc, @"leaf-XHDOC: " + leafXhDoc))
			{
				string ddcName = GetDdcNameFromOiDocument(oiDocument);
				scope.RecordInformation(@"DDC = " + ddcName);

				var result = OiDocumentServicesProvider.CreateNewEmptyDmsDocument(ddcName);
				scope.RecordInformation(@"sub-doc CREATED = " + (result != null ? @"Ok" : @"<null>"));

				if (result != null)
				{
					result.XhDoc = leafXhDoc;
					DocumentHandler.GetDmsDocumentInformation(result, false, true);
					scope.RecordInformation(@"sub-document LOADED!");
				}

				scope.SetScopeReturnValue(@"sub-document = " + (result != null ? @"Ok" : @"<null>"));

				return result;
			}
		}

		/// <summary>
		/// Takes the first non-empty table name in this order: the DMS document, the leaf parent,
		/// the leaf, then UseCaseData.CurrentDdcName.
		/// </summary>
		private string GetDdcNameFromOiDocument(OiDocument oiDocument)
		{
			string result = null;

			if (oiDocument == null)
			{
				throw new ArgumentNullException(nameof(oiDocument), @"NO OI-document given!");
			}

			if (oiDocument.DmsDocument != null)
			{
				result = DocumentPropertyAccess.GetArchiveTableName(oiDocument.DmsDocument);
			}

			if (string.IsNullOrEmpty(result) && oiDocument.UseCaseData.LeafParentDocument != null)
			{
				result = DocumentPropertyAccess.GetArchiveTableName(oiDocument.UseCaseData.LeafParentDocument);
			}

			if (string.IsNullOrEmpty(result) && oiDocument.UseCaseData.LeafDocument != null)
			{
				result = DocumentPropertyAccess.GetArchiveTableName(oiDocument.UseCaseData.LeafDocument);
			}

			if (string.IsNullOrEmpty(result))
			{
				result = oiDocument.UseCaseData.CurrentDdcName;
			}

			return result;
		}

		private void SetReadOnlyAttribute(string fullFileName)
		{
			if (string.IsNullOrEmpty(fullFileName))
			{
				throw new ArgumentNullException(nameof(fullFileName), @"NO full-filename given!");
			}

			// The file's existence is checked before the scope is opened, so a missing export
			// fails with the file name attached.
			if (!File.Exists(fullFileName))
			{
				throw new FileNotFoundException(@"sub-document FILE NOT FOUND!", fullFileName);
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.UseCaseBusiness2Module.SetReadOnlyAttribute, @"full-filename = " + fullFileName))
			{
				FileAndDirectoryService.SetFileAttribute(fullFileName, FileAttributes.ReadOnly);
				scope.RecordInformation(@"read-only attribute SET!");
			}
		}

		/// <param name="saperionLinks">link-count at beginning the conversion</param>
		/// <param name="progress">the progress reporter</param>
		private void ShowResultOfSaperionLinkConversion(IReadOnlyCollection<IOfficeDocumentLinkAdapter> saperionLinks,
			IOiProgress<string> progress)
		{
			if (saperionLinks == null)
			{
				throw new ArgumentNullException(nameof(saperionLinks), @"NO Saperion-links-collection given!");
			}

			if (saperionLinks.Count > 0)
			{
				// Counts adapters marked Modified, e.g. 5 of 7 converted gives the warning "5
				// Verlinkungen von 7 wurden konvertiert.".
				int linksCount = saperionLinks.Count(docLink => docLink.Modified);
				if (linksCount < saperionLinks.Count)
				{
					progress?.Report(string.Format("{0} Verlinkungen von {1} wurden konvertiert.", linksCount,
						saperionLinks.Count));

					// The bar is set to success even when only some links were converted; the
					// shortfall is reported by the warning message instead.
					progress?.SetSuccessStatus();

					MessageService.ShowWarningMessage(
						OiUiGlobals.Messages.MakeMessageNumber(OiUiGlobals.Messages.NotAllLegacyDocumentLinksConverted) + @"

" + $"Leider konnten nicht alle Verlinkungen durch aktuelle ersetzt werden.\n{linksCount} Verlinkungen von {saperionLinks.Count} wurden konvertiert.\n\n" +
						// DEV-NOTE: this DB-number is hard-coded!
						@"Weitere Informationen finden Sie im Info DB Dok.Nr. 1046333");
				}
				else
				{
					progress?.Report(@"Alle veralteten Verlinkungen wurden erfolgreich konvertiert.");

					progress?.SetSuccessStatus();
				}
			}
		}

		#endregion private Helper-Functions
	}
}

/*
 * Applies one prepared set of index values to every document of a request and returns only the
 * documents that failed. ExecuteMultiIndexing opens the protocol, runs Execute and always closes
 * the protocol again. Execute takes the archive and the document ids from the state handler:
 * either the selected ids, converted by the document helper, or all ids read from the search
 * mask's cursor. It formats the input values once into a map from property name to value. Then,
 * for each id, it reads number and description from a read-only copy, sets the values on a
 * modifiable copy, adds a revision comment and saves. Per-document failures are collected and the
 * loop goes on; system exceptions and cancellation end the run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Torderel.PeldeRel.AppComponents.Business.Microparts;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using static Torderel.PeldeRel.Shared.Interfaces.DmsProtocol;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Exceptions;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Saperion;
using Torderel.PeldeRel.Shared.Saperion.Data;
using Torderel.Framework.PlugInModel;
namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart
{
	/// <summary>
	/// Registered as the implementation of IDmsMultiIndexBackendService. The helpers below are
	/// created on first use and cached in these fields.
	/// </summary>
	[Service(typeof(IDmsMultiIndexBackendService), new object[]
	{
	})]
	public sealed class DmsMultiIndexBackendService : DmsBaseMicropartService, IDmsMultiIndexBackendService
	{
		private IDmsDocumentPersistenceService _documentPersistenceService;
		private IDmsMultiIndexStateHandler _dmsMultiIndexStateHandler;
		private IDmsDocumentHelper _dmsDocumentHelper;
		private DmsMultiIndexErrorHelper _dmsErrorHelper;
		// Each accessor resolves its service on the first read and keeps it by assigning the
		// null-coalesced result back to the field.
		private IDmsDocumentPersistenceService DmsDocumentPersistenceService
		{
			get
			{
				return _documentPersistenceService = _documentPersistenceService ?? WorkItem.Services.Get<IDmsDocumentPersistenceService>();
			}
		}
		private IDmsMultiIndexStateHandler DmsMultiIndexStateHandler
		{
			get
			{
				return _dmsMultiIndexStateHandler = _dmsMultiIndexStateHandler ?? WorkItem.Services.Get<IDmsMultiIndexStateHandler>();
			}
		}
		private IDmsDocumentHelper DmsDocumentHelper
		{
			get
			{
				// Comes from DmsServiceProvider rather than the WorkItem and may be null;
				// ReadSelectedDocuments checks for that.
				return _dmsDocumentHelper = _dmsDocumentHelper ?? DmsServiceProvider.GetService<IDmsDocumentHelper>(null);
			}
		}
		private DmsMultiIndexErrorHelper DmsErrorHelper
		{
			get
			{
				// Created directly with the WorkItem instead of being resolved as a service.
				return _dmsErrorHelper ?? (_dmsErrorHelper = new DmsMultiIndexErrorHelper(WorkItem));
			}
		}
		public void Initialize()
		{
		}
		// Cancellation is written to the protocol and rethrown unchanged. System exceptions and
		// existing DmsAppComponentsBusinessException instances pass through; any other exception
		// is wrapped in DmsAppComponentsBusinessException. The finally block ends the protocol on
		// every path, so each call opens and closes exactly one protocol.
		public IReadOnlyCollection<MultiIndexResultDocument> ExecuteMultiIndexing(IReadOnlyCollection<MultiIndexValueField> indexFields, IProgress<int> progress, CancellationToken cancellationToken)
		{
			IReadOnlyCollection<MultiIndexResultDocument> result;
			try
			{
				DmsProtocol.InitializeProtocol("PELDEREL Classic Massenindexierung", "7.0E", "K0005198", null);
				result = Execute(indexFields, progress, cancellationToken);
			}
			catch (OperationCanceledException ex)
			{
				DmsProtocol.WriteLine(ex.Message, 0);
				throw;
			}
			catch (Exception ex)
			{
				if (DmsExceptionHelper.IsSystemException(ex))
				{
					throw;
				}
				if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex))
				{
					throw;
				}
				throw new DmsAppComponentsBusinessException("ERROR in ExecuteMultiIndexing", ex);
			}
			finally
			{
				DmsProtocol.TerminateProtocol();
			}
			return result;
		}
		public void Reset()
		{
		}
		// The result holds failed documents only, so an empty list means every id went through
		// without error. The same formatted value map is applied to every document.
		private IReadOnlyCollection<MultiIndexResultDocument> Execute(IReadOnlyCollection<MultiIndexValueField> indexFields, IProgress<int> progress, CancellationToken cancellationToken)
		{
			IList<MultiIndexResultDocument> list = new List<MultiIndexResultDocument>();
			DmsProtocol.WriteLine("Vorbereitung der Massenindexierung", 0);
			DmsProtocol.WriteLine("----------------------------------", 0);
			using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Details, MultiIndexDialogModule.Execute, null, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this, new object[0]))
			{
				// The ids are built before the archive check below, so they are read, and their
				// protocol line is written, even when the run then stops for a missing archive.
				IList<string> documentIdListFromState = GetDocumentIdListFromState();
				// A formatting error throws here, before any document is opened, so one bad value
				// ends the whole run.
				IDictionary<string, string> formattedValues = FormatIndexFieldValuesByType(indexFields);
				string archiveName = string.Empty;
				if (DmsMultiIndexStateHandler.RequestData != null)
				{
					recorderScope.RecordInformation("State found, getting archive-context", new object[0]);
					archiveName = DmsMultiIndexStateHandler.RequestData.ArchiveName;
					recorderScope.RecordInformation("archive context found: {0}", new object[]
					{
						archiveName
					});
				}
				// Without an archive name no document can be loaded by id, so the run stops before
				// the loop.
				if (DmsMultiIndexStateHandler.RequestData == null || string.IsNullOrEmpty(archiveName))
				{
					DmsRecorder.RecordError(MultiIndexDialogModule.Execute, "RequestData Property is null or archive-context is not set - Exiting");
					throw new DmsAppComponentsBusinessException("RequestData-Property ir archive-Context is not set!");
				}
				string documentNumber = string.Empty;
				string documentDescription = string.Empty;
				string errorHint = string.Empty;
				string errorDescription = string.Empty;
				// For the archive "I_BELEG", the number comes from BELEG_NR and the description
				// from BUCHUNGSTEXT. For any other archive they come from DOKU_NR and BETREFF.
				string propertyNameDocNo = (archiveName == "I_BELEG") ? "BELEG_NR" : "DOKU_NR";
				string propertyNameDocDesc = (archiveName == "I_BELEG") ? "BUCHUNGSTEXT" : "BETREFF";
				recorderScope.RecordInformation("Name of the document number property is set to {0}", new object[]
				{
					propertyNameDocNo
				});
				DmsProtocol.WriteLine("Vorbereitung der Massenindexierung abgeschlossen", 0);
				DmsProtocol.WriteLine("------------------------------------------------", 0);
				DmsProtocol.WriteLine("Beginn der Stapelverarbeitung", 0);
				DmsProtocol.WriteLine("-----------------------------", 0);
				// Counts every id handled, whether it succeeded, failed or was empty. It feeds
				// both the progress reports and the cancel message.
				int processedCount = 0;
				foreach (string documentId in documentIdListFromState)
				{
					// Cancellation is checked only between documents, so a document already being
					// saved is finished first. The exception carries the count in Data under
					// "NumberOfDocuments"; cancelling after 3 documents stores "3".
					if (cancellationToken.IsCancellationRequested)
					{
						string cancelMessage = string.Format(CultureInfo.CurrentCulture, "ABBRUCH durch den Benutzer nach {0} Dokumenten.", new object[]
						{
							processedCount
						});
						DmsProtocol.WriteLine(cancelMessage, 0);
						throw new OperationCanceledException(cancelMessage, cancellationToken)
						{
							Data = 
							{

								{
									"NumberOfDocuments",
									processedCount.ToString(CultureInfo.CurrentCulture)
								}
							}
						};
					}
					recorderScope.RecordInformation("Entering loop for document with XHDOC: {0}", new object[]
					{
						documentId
					});
					bool success = false;
					// Reset for each document so that a failure entry never shows the number,
					// description or error of the document before it.
					documentNumber = string.Empty;
					documentDescription = string.Empty;
					errorHint = string.Empty;
					errorDescription = string.Empty;
					Exception lastException = null;
					try
					{
						if (!string.IsNullOrEmpty(documentId))
						{
							recorderScope.RecordInformation("Trying to open document", new object[0]);
							// The read-only copy is opened and disposed before the modifiable one.
							// It only supplies the number and description for the protocol and for
							// error entries.
							using (IDmsDocument readonlyDocument = DmsDocumentPersistenceService.GetReadonlyDocumentByXhDoc(documentId, archiveName))
							{
								documentNumber = readonlyDocument.Properties.GetPropertyValue(propertyNameDocNo);
								documentDescription = readonlyDocument.Properties.GetPropertyValue(propertyNameDocDesc);
							}
							using (IDmsDocument modifiableDocument = DmsDocumentPersistenceService.GetModifiableDocumentByXhDoc(documentId, archiveName))
							{
								DmsProtocol.WriteLine(string.Format("Dokument mit Dokumentennummer: '{0}' wird bearbeitet", documentNumber), 0);
								recorderScope.RecordInformation("SUCCESS! Loading document with Document-Number: {0}", new object[]
								{
									documentNumber
								});
								// An exception thrown here is outside the inner try below. It goes
								// to the outer catch, which records the document as failed; the
								// document is then disposed by the using but neither saved nor
								// passed to CloseModifiableDocument.
								success = SetValuesForDocument(modifiableDocument, formattedValues);
								// Save errors are caught here so that the document is still closed
								// in the finally block; a system exception is rethrown and ends
								// the run.
								try
								{
									if (success)
									{
										DmsProtocol.WriteLine("Setzen des Revisionskommentars", 0);
										// Set only when at least one value was set, right before
										// the save.
										modifiableDocument.Properties.SetPropertyValue("SvRevComment", "Massenindexierung durchgeführt!");
										DmsProtocol.WriteLine("Speichern des geänderten Dokuments", 0);
										DmsDocumentPersistenceService.SaveModifiedDocument(modifiableDocument);
										DmsProtocol.WriteLine("Speichern erfolgreich", 0);
									}
								}
								catch (Exception saveException)
								{
									if (DmsExceptionHelper.IsSystemException(saveException))
									{
										throw;
									}
									success = false;
									// The exception chain is followed to its innermost exception,
									// and that one supplies the error description and hint.
									Exception innermostException = saveException;
									while (innermostException.InnerException != null)
									{
										innermostException = innermostException.InnerException;
									}
									DmsErrorHelper.GetErrorInformationFromException(innermostException, out errorDescription, out errorHint);
									DmsProtocol.WriteLine(string.Format("Ein Fehler ist aufgetreten beim Bearbeiten des Dokuments: {0}", documentNumber), 0);
									DmsProtocol.WriteLine(string.Format("Error-Message: {0}", errorDescription), 0);
									DmsRecorder.RecordError(MultiIndexDialogModule.Execute, "ERROR! Saving the modifiable document!");
									lastException = innermostException;
								}
								finally
								{
									recorderScope.RecordInformation("Closing document", new object[0]);
									DmsProtocol.WriteLine("Dokument wird geschlossen", 0);
									DmsProtocol.WriteLine("Ende", 0);
									DmsProtocol.WriteLine(string.Empty, 0);
									// Runs whether the save succeeded or failed, so a document
									// that reached the save step is always closed before it is
									// disposed.
									DmsDocumentPersistenceService.CloseModifiableDocument(modifiableDocument);
								}
							}
						}
						else
						{
							recorderScope.RecordInformation("Found empty string as XHDOC - going for next", new object[0]);
						}
						// Also reached for an empty id, which gives an error entry with an empty
						// number and description. An empty value map makes SetValuesForDocument
						// return false, so every document is then reported as failed without being
						// saved.
						if (!success)
						{
							MultiIndexResultDocument item = new MultiIndexResultDocument
							{
								DocumentNumber = documentNumber,
								DocumentDescription = documentDescription,
								ErrorDescription = errorDescription,
								ErrorHint = errorHint,
								ActionResult = DmsActionResult.Error,
								LastException = lastException
							};
							DmsProtocol.WriteLine(string.Format("Ändern des Dokuments mit der Nummer: {0} NICHT erfolgreich", documentNumber), 0);
							list.Add(item);
						}
					}
					catch (Exception exception)
					{
						// Non-system exceptions from opening, reading or setting values end up
						// here. The document is added as failed and the loop moves on to the next
						// id.
						if (DmsExceptionHelper.IsSystemException(exception))
						{
							throw;
						}
						DmsRecorder.RecordError(MultiIndexDialogModule.Execute, exception);
						Exception innerException = exception;
						while (innerException.InnerException != null)
						{
							innerException = innerException.InnerException;
						}
						DmsErrorHelper.GetErrorInformationFromException(innerException, out errorDescription, out errorHint);
						MultiIndexResultDocument errorItem = new MultiIndexResultDocument
						{
							DocumentNumber = documentNumber,
							DocumentDescription = documentDescription,
							ErrorDescription = errorDescription,
							ErrorHint = errorHint,
							ActionResult = DmsActionResult.Error,
							LastException = innerException
						};
						DmsProtocol.WriteLine(string.Format("Error-Message: {0}", innerException.Message), 0);
						list.Add(errorItem);
					}
					// Reports the running count, not a percentage; after the fifth id the callback
					// receives 5.
					processedCount++;
					if (progress != null)
					{
						progress.Report(processedCount);
					}
				}
				// The scope's return value is the number of failed documents.
				recorderScope.SetScopeReturnValue(list.Count.ToString(CultureInfo.CurrentCulture));
			}
			return (IReadOnlyCollection<MultiIndexResultDocument>)list;
		}
		// Returns true once any property has been set, and false only when the map is empty. The
		// first property that fails throws, so properties after it are not set, and the caller
		// does not save the document.
		private bool SetValuesForDocument(IDmsDocument document, IDictionary<string, string> formattedValues)
		{
			bool result = false;
			DmsProtocol.WriteLine("Vorbereitete Werte werden am Dokument gesetzt", 0);
			foreach (KeyValuePair<string, string> entry in formattedValues)
			{
				try
				{
					document.Properties.SetPropertyValue(entry.Key, entry.Value);
					result = true;
				}
				catch (Exception exception)
				{
					DmsRecorder.RecordError(MultiIndexDialogModule.SetValuesForDocument, exception);
					if (DmsExceptionHelper.IsSystemException(exception))
					{
						throw;
					}
					throw new DmsAppComponentsBusinessException("ERROR in SetValuesForDocument", exception);
				}
			}
			DmsProtocol.WriteLine(string.Format("Setzen der Werte erfolgreich beendet? - {0}", result ? "JA" : "NEIN"), 0);
			return result;
		}
		// Keys are the physical property names. Dictionary.Add throws on a repeated name; that
		// error is wrapped and ends the run before any document is opened.
		private IDictionary<string, string> FormatIndexFieldValuesByType(IReadOnlyCollection<MultiIndexValueField> indexFields)
		{
			IDictionary<string, string> dictionary = new Dictionary<string, string>();
			using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Details, MultiIndexDialogModule.FormatIndexFieldValuesByType, null, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this, new object[0]))
			{
				recorderScope.RecordInformation("starting to loop over the properies to convert", new object[0]);
				foreach (MultiIndexValueField indexField in indexFields)
				{
					try
					{
						string value = this.FormatValueByType(indexField.PhysicalName, indexField.BackendValueType, indexField.GetCurrentValue());
						dictionary.Add(indexField.PhysicalName, value);
					}
					catch (Exception exception)
					{
						DmsRecorder.RecordError(MultiIndexDialogModule.FormatIndexFieldValuesByType, exception);
						if (DmsExceptionHelper.IsSystemException(exception))
						{
							throw;
						}
						throw new DmsAppComponentsBusinessException("ERROR in FormatIndexFieldValuesByType", exception);
					}
				}
				recorderScope.RecordInformation("Finished to format values", new object[0]);
				recorderScope.SetScopeReturnValue(dictionary.Count.ToString(CultureInfo.CurrentCulture));
			}
			return dictionary;
		}
		// Maps "ja" to "1" and "nein" to "0", ignoring case; any other text, such as "true", is
		// returned unchanged. It needs a non-null value, which FormatValueByType ensures.
		private string ConvertYesNoValues(string backendValue)
		{
			string result = backendValue;
			if (backendValue.Equals("ja", StringComparison.OrdinalIgnoreCase))
			{
				result = "1";
			}
			if (backendValue.Equals("nein", StringComparison.OrdinalIgnoreCase))
			{
				result = "0";
			}
			return result;
		}
		// A null value becomes an empty string, and a missing type name defaults to System.String.
		// Only a type name that resolves to bool changes the value; all other values pass through
		// as text. The protocol line shows both the raw and the formatted value.
		private string FormatValueByType(string physicalName, string backendValueType, string value)
		{
			string result = value;
			string typeName = backendValueType;
			if (string.IsNullOrEmpty(result))
			{
				result = string.Empty;
			}
			if (string.IsNullOrEmpty(typeName))
			{
				typeName = "System.String";
			}
			// Type.GetType returns null for a name it cannot resolve, and such a value passes
			// through as a plain string.
			Type type = Type.GetType(typeName);
			if (type == typeof(bool))
			{
				result = ConvertYesNoValues(result);
			}
			DmsProtocol.WriteLine(string.Format("Werte für das Dokument werden vorbereitet - Eigenschaft: '{0}', Wert: '{1}', formatierter Wert: '{2}'", physicalName, value, result), 0);
			DmsRecorder.RecordInformation(Reasons.Warning, MultiIndexDialogModule.FormatValueByType, null, "Calling Standard formatter", new object[0]);
			return result;
		}
		// With no request state the list is empty, and Execute then stops at its archive check.
		// Exactly one of the two branches runs, chosen by UseOnlySelected.
		private IList<string> GetDocumentIdListFromState()
		{
			IList<string> result = new List<string>();
			MultiIndexRequestData requestData = DmsMultiIndexStateHandler.RequestData;
			if (requestData != null)
			{
				if (requestData.UseOnlySelected)
				{
					DmsProtocol.WriteLine(string.Format("Die ausgewählten {0} Dokumente der Ergebnisliste werden massenindexiert!", requestData.SelectedDocumentsCount), 0);
					result = ReadSelectedDocuments(requestData.SelectedDocuments, requestData.SelectedDocumentsCount);
				}
				if (!requestData.UseOnlySelected)
				{
					DmsProtocol.WriteLine(string.Format("Alle {0} Dokumente der Ergebnisliste werden massenindexiert!", requestData.AllDocumentsCount), 0);
					result = ReadAllDocuments(requestData.Mask, requestData.AllDocumentsCount);
				}
			}
			return result;
		}
		// Ids are split on semicolons and spaces with empty entries dropped. Each is converted
		// from its frontend form to a hex uid, and repeats are skipped with the first order kept,
		// so "a;b b" gives two uids. The expected count is only compared and logged and never
		// changes the result. Without the helper the result is empty.
		private IList<string> ReadSelectedDocuments(string selectedDocuments, int documentCount)
		{
			IList<string> list = new List<string>();
			IList<string> result = new List<string>();
			using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Details, MultiIndexDialogModule.ReadSelectedDocuments, null, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this, new object[0]))
			{
				if (!string.IsNullOrEmpty(selectedDocuments))
				{
					recorderScope.RecordInformation("Mask object found - continue", new object[0]);
					recorderScope.RecordInformation("Splitting the 'Selected' - Property", new object[0]);
					list = selectedDocuments.Split(new char[]
					{
						';',
						' '
					}, StringSplitOptions.RemoveEmptyEntries).ToList<string>();
					recorderScope.RecordInformation("Splitting resulted in {0} document-ids", new object[]
					{
						list.Count
					});
					if (DmsDocumentHelper != null)
					{
						foreach (string frontendUid in list)
						{
							string hexUid = DmsDocumentHelper.ConvertFrontendUidToHexUid(frontendUid);
							if (!result.Contains(hexUid))
							{
								result.Add(hexUid);
							}
						}
					}
					else
					{
						DmsRecorder.RecordWarning(Reasons.Details, MultiIndexDialogModule.ReadSelectedDocuments, null, "DmsDocumentHelper could not be instantiated! - EXITING!", new object[0]);
					}
					if (documentCount != list.Count)
					{
						recorderScope.RecordInformation("WARNING! There were {0} selected but splitting resulted in {1} ids!", new object[]
						{
							documentCount,
							list.Count
						});
					}
				}
				else
				{
					recorderScope.RecordInformation("ERROR: NO selected documents!", new object[0]);
				}
				recorderScope.SetScopeReturnValue(list.Count.ToString(CultureInfo.CurrentCulture));
			}
			return result;
		}
		// documentCount decides how many cursor entries are read, starting at the first one and
		// moving with Next after each. Semicolons and surrounding whitespace are stripped from
		// each hex uid, and empty or repeated uids are skipped. An argument that is not an IMask
		// gives an empty list.
		private IList<string> ReadAllDocuments(object nativeMaskObject, int documentCount)
		{
			IList<string> result = new List<string>();
			using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Details, MultiIndexDialogModule.ReadAllDocuments, null, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this, new object[0]))
			{
				if (nativeMaskObject is IMask)
				{
					recorderScope.RecordInformation("Mask object found - continue", new object[0]);
					IMask mask = (IMask)nativeMaskObject;
					recorderScope.RecordInformation("Reading mask-cursor - continue", new object[0]);
					// The cursor is disposed after the loop, and each document is disposed as soon
					// as its uid has been read.
					using (ICursor cursor = mask.Cursor)
					{
						recorderScope.RecordInformation("Selecting first cursor - continue", new object[0]);
						cursor.First();
						recorderScope.RecordInformation("iterating over all cursor entries - continue", new object[0]);
						for (int i = 1; i <= documentCount; i++)
						{
							using (IDocument document = cursor.Document)
							{
								string hexUid = document.HexUid;
								hexUid = hexUid.Replace(";", "").Trim();
								if (!string.IsNullOrEmpty(hexUid) && !result.Contains(hexUid))
								{
									result.Add(hexUid);
								}
							}
							cursor.Next();
						}
					}
					if (documentCount != result.Count)
					{
						recorderScope.RecordInformation("WARNING! There were {0} selected but splitting resulted in {1} ids!", new object[]
						{
							documentCount,
							result.Count
						});
					}
				}
				recorderScope.SetScopeReturnValue(result.Count.ToString(CultureInfo.CurrentCulture));
			}
			return result;
		}
	}
}

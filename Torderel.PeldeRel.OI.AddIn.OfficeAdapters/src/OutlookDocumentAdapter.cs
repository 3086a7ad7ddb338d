/*
 * Wraps one open Outlook item, held as a dynamic COM object set through NativeDocument, and
 * exposes it to the document management layer as a document with attachments, custom user
 * properties and mail fields. Every public operation opens a recorder scope, lets exceptions that
 * DmsExceptionHelper.IsSystemException flags pass through and records the rest, and passes each
 * COM collection or element it fetched to Nar in a finally block. SaveAs writes the item in the
 * format named by the Outlook settings and then sets an archived flag user property;
 * GetDocumentSaveExtension maps the same setting to a file extension. GetField resolves field
 * names through a lazily built table of value strategies, most of which need a MailItem.
 */
namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Text;
	using System.Reflection;
	using System.Linq;
	using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
	using Torderel.PeldeRel.Shared.Interfaces;
	using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
	using Microsoft.Office.Core;
	using Microsoft.Office.Interop.Outlook;
	using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;
	using Exception = System.Exception;

	/// <summary>
	/// Document adapter for a single Outlook item; it reports itself as read-only, without macros
	/// and without a file name, so FullPath and FullFileName never point at a file on disk.
	/// </summary>
	public class OutlookDocumentAdapter : DocumentAdapterBase, IOfficeDocumentAttachmentProvider, IOfficeDocumentCustomPropertiesProvider
	{
		#region Fields

		/// <summary>
		/// Backing store for FieldValueStrategies, null until the first field lookup builds it;
		/// each key is a lower-cased field name, Item1 is the argument handed to the strategy and
		/// Item2 is the strategy itself.
		/// </summary>
		private IReadOnlyDictionary<string, Tuple<string, Func<string, string>>> _fieldValueStrategies;

		#endregion

		#region Public methods

		public IReadOnlyList<IOfficeAttachmentAdapter> ProvideAttachments()
		{
			// Stays null unless at least one non-OLE attachment is found, so callers get null
			// rather than an empty list when there is nothing to offer.
			IList<IOfficeAttachmentAdapter> result = null;

			// Checked before the recorder scope opens, so a missing item is never recorded as an
			// attempt.
			if (OutlookItem == null)
			{
				throw new MemberAccessException("NO Outlook-item given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.ExtensionAttempt, OutlookAdaptersModule.ProvideAttachments, instance: this))
			{
				Attachments attachments = OutlookItem.Attachments;
				scope.RecordInformation("attachments: " + (attachments?.Count.ToString() ?? "<null>"));

				try
				{
					// Outlook attachment collections are 1-based and may hold nothing; the foreach
					// below only runs when Count is above zero.
					if (attachments != null && attachments.Count > 0)
					{
						foreach (Microsoft.Office.Interop.Outlook.Attachment nativeAttachment in attachments)
						{
							// OLE attachments are skipped. Example: an item with one OLE object
							// and two files gives a list of two adapters.
							if (nativeAttachment.Type == OlAttachmentType.olOLE)
							{
								// ignore OLE (embedded signatures?)
								scope.RecordInformation("attachment SKIPPED (OLE-object)");
								continue;
							}

							// Each adapter keeps the native attachment, so these elements are not
							// passed to Nar here, unlike the collection in the finally block.
							IOfficeAttachmentAdapter attachmentAdapter = new AttachmentAdapter { NativeAttachment = nativeAttachment };
							if (result == null)
							{
								result = new List<IOfficeAttachmentAdapter>();
							}

							result.Add(attachmentAdapter);
						}
					}
					else
					{
						scope.RecordInformation("NO attachments!");
					}
				}
				finally
				{
					this.Nar(attachments);
				}

				scope.RecordInformation("result = " + (result?.Count.ToString() ?? "<null>"));
			}

			// The cast holds because result is only ever null or a List, which implements
			// IReadOnlyList.
			return (IReadOnlyList<IOfficeAttachmentAdapter>)result;
		}

		public void AddNewAttachment(string fullName, string displayName)
		{
			// All three checks run before the scope opens, so a bad path or name throws without
			// touching the item.
			if (string.IsNullOrEmpty(fullName))
			{
				throw new ArgumentNullException(nameof(fullName), "NO fullname given!");
			}

			if (string.IsNullOrEmpty(displayName))
			{
				throw new ArgumentNullException(nameof(displayName), "NO displayName given!");
			}

			if (!File.Exists(fullName))
			{
				throw new ArgumentException("phys. file " + fullName + " does NOT EXIST!", nameof(fullName));
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.ExtensionAttempt, OutlookAdaptersModule.AddNewAttachment, fullName + " | " + displayName, instance: this))
			{
				Attachments attachments = null;
				Microsoft.Office.Interop.Outlook.Attachment attachment = null;

				try
				{
					attachments = OutlookItem.Attachments;
					int attachmentCount = attachments.Count;
					scope.RecordInformation($"attachments-count PRIOR TO adding = {attachmentCount}");

					// Position Count + 1 appends the file after the existing attachments;
					// olByValue embeds the file content rather than a link. Example: with 3
					// attachments the new one goes to position 4 and Count afterwards should read
					// 4.
					attachment = attachments.Add(fullName, OlAttachmentType.olByValue, attachmentCount + 1, displayName);
					scope.RecordInformation("attachment ADDED = " + (attachment != null ? "OK" : "<null>"));

					int attachmentCountPost = attachments.Count;
					scope.RecordInformation($"attachments-count AFTER adding = {attachmentCountPost}");
				}
				catch (Exception ex)
				{
					// Exceptions flagged by IsSystemException are rethrown without recording; all
					// others are recorded first and then rethrown as well, so the caller always
					// sees the failure.
					if (DmsExceptionHelper.IsSystemException(ex))
					{
						throw;
					}

					DmsRecorder.RecordError(Reasons.ExtensionAttempt, OutlookAdaptersModule.AddNewAttachment, null, ex);
					throw;
				}
				finally
				{
					// Both COM references are handed to Nar even when Add threw; Nar is then
					// called with whichever of them is still null.
					this.Nar(attachment);
					this.Nar(attachments);
				}
			}
		}

		public void RemoveProperty(string propertyKey)
		{
			using (var scope = DmsRecorder.RecordScope(Reasons.ExtensionAttempt, OutlookAdaptersModule.RemoveProperty, propertyKey, instance: this))
			{
				// An empty key ends the call quietly inside the scope instead of throwing, unlike
				// the other public methods.
				if (string.IsNullOrEmpty(propertyKey))
				{
					return;
				}

				UserProperties userProperties = null;

				try
				{
					userProperties = OutlookItem.UserProperties;
					if (userProperties != null)
					{
						var propertyPos = -1;
						// The user property collection is 1-based, hence the loop from 1 to Count
						// inclusive; propertyPos stays -1 when nothing matches.
						for (var i = 1; i <= userProperties.Count; i++)
						{
							UserProperty userProperty = null;
							try
							{
								userProperty = userProperties[i];
								// Names match case-insensitively and the loop stops at the first
								// hit. Example: key "docid" finds a property named "DOCID" at
								// position 2, so propertyPos becomes 2.
								if (string.Equals(userProperty?.Name, propertyKey, StringComparison.OrdinalIgnoreCase))
								{
									scope.RecordInformation($"property '{propertyKey}' FOUND at pos {i}");
									propertyPos = i;
									break;
								}
							}
							finally
							{
								if (userProperty != null)
								{
									// Each inspected element is handed to Nar right away,
									// including the matching one, since only its position is
									// needed for Remove.
									this.Nar(userProperty);
								}
							}
						}

						// The item is saved only after an actual removal, so a missing key leaves
						// the item's saved state untouched.
						if (propertyPos > 0)
						{
							userProperties.Remove(propertyPos);
							scope.RecordInformation($"property '{propertyKey}' REMOVED at pos {propertyPos}");

							OutlookItem.Save();
							scope.RecordInformation("item SAVED!");
						}
					}
					else
					{
						scope.RecordInformation("could NOT get get user-properties");
					}
				}
				catch (Exception ex)
				{
					if (DmsExceptionHelper.IsSystemException(ex))
					{
						throw;
					}

					// Unlike AddNewAttachment, non-system failures are only recorded here; the
					// caller gets no exception.
					DmsRecorder.RecordError(Reasons.ExtensionAttempt, OutlookAdaptersModule.RemoveProperty, null, ex);
				}
				finally
				{
					if (userProperties != null)
					{
						this.Nar(userProperties);
					}
				}
			}
		}

		#endregion

		#region Overrides

		public override event EventHandler Disposed;

		public override Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.IOfficeApplicationAdapter ApplicationAdapter { get; set; }

		/// <summary>
		/// Reads and writes the same dynamic field, so setting NativeDocument to null, as Dispose
		/// does, also clears OutlookItem.
		/// </summary>
		public override object NativeDocument { get => this.OutlookItem; set => this.OutlookItem = value; }

		/// <summary>
		/// Since FullFileName always returns an empty string, this getter always ends with null,
		/// and SaveAs records the item as a logical document.
		/// </summary>
		public override string FullPath
		{
			get
			{
				string result = null;

				if (this.OutlookItem != null)
				{
					string fullFilename = this.FullFileName;
					if (!string.IsNullOrEmpty(fullFilename))
					{
						result = Path.GetDirectoryName(fullFilename);
					}
				}

				return result;
			}
		}

		/// <summary>
		/// Reads Subject straight from the item, so a null OutlookItem makes this throw at runtime
		/// binding.
		/// </summary>
		public override string Name => this.GetSubject();

		public override string FullFileName => string.Empty;

		/// <summary>
		/// Modified is the inverse of Outlook's Saved flag. Example: setting Modified to false sets
		/// Saved to true; with no item the getter reports false and the setter does nothing.
		/// </summary>
		public override bool Modified
		{
			get
			{
				bool result = false;
				if (this.OutlookItem != null)
				{
					result = !this.OutlookItem.Saved;
				}

				return result;
			}

			set
			{
				if (this.OutlookItem != null)
				{
					this.OutlookItem.Saved = !value;
				}
			}
		}

		public override bool ReadOnly => true;

		public override bool HasMacros => false;

		public override void SaveAs(string saveFullName, bool beAwareOfMacros = false)
		{
			if (string.IsNullOrEmpty(saveFullName))
			{
				throw new ArgumentNullException(nameof(saveFullName), "NO save-as fullname given!");
			}

			if (this.OutlookItem == null)
			{
				throw new MemberAccessException("NO native Outlook-item!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.ExtensionAttempt, OutlookAdaptersModule.SaveAs, saveFullName, instance: this))
			{
				try
				{
					// The order matters: the target file check runs first, then the native save
					// inside the guard, and only after GuardSaveAsAction returns is the archived
					// flag property written.
					this.GuardFileDoesAlreadyExist(saveFullName, true);
					scope.RecordInformation(string.IsNullOrEmpty(this.FullPath) ? "Logical document!" : "NO Logical document! = '" + this.FullPath + "'");

					using (NativeSaveAsGuardian.GetNativeSaveAsGuard())
					{
						this.GuardSaveAsAction(this.NativeSaveAs, saveFullName, beAwareOfMacros);
						scope.RecordInformation("SaveAs DONE (" + saveFullName + ")");

						// Stored as a yes/no user property with the text "True"; AddUserProperty
						// creates it if absent and otherwise overwrites its value.
						this.AddUserProperty("SaperionOiIsArchived", OlUserPropertyType.olYesNo, true.ToString());
					}
				}
				catch (Exception ex)
				{
					if (DmsExceptionHelper.IsSystemException(ex))
					{
						throw;
					}

					DmsRecorder.RecordError(Reasons.ExtensionAttempt, OutlookAdaptersModule.SaveAs, null, ex);
					throw;
				}
			}
		}

		public override void Save()
		{
			if (this.OutlookItem == null)
			{
				throw new MemberAccessException("NO native Outlook-item!");
			}

			// The subject is read while building the scope, so an item whose Subject cannot be
			// read fails here, outside the try block.
			using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.ExtensionAttempt, OutlookAdaptersModule.Save, text: this.OutlookItem.Subject, traceCategory: null, instance: this))
			{
				try
				{
					// FullFileName is always empty for this adapter, so the guard receives an
					// empty name.
					this.GuardFileDoesAlreadyExist(this.FullFileName, false);

					this.GuardSaveAction(this.NativeSave);

					// Records whether Outlook now marks the item as saved; NativeSave swallows
					// non-system errors, so this line is reached even after a failed Save.
					scope.RecordInformation($"SAVE done -> {!this.Modified}");
				}
				catch (Exception ex)
				{
					if (DmsExceptionHelper.IsSystemException(ex))
					{
						throw;
					}

					DmsRecorder.RecordError(Reasons.ExtensionAttempt, OutlookAdaptersModule.Save, null, ex);
					throw;
				}
			}
		}

		public override void Close()
		{
			if (this.OutlookItem == null)
			{
				throw new MemberAccessException("NO native Outlook-item!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.ExtensionAttempt, OutlookAdaptersModule.Close, instance: this))
			{
				try
				{
					// The subject is only read for the record; its own try block means a failure
					// here does not stop the close below.
					try
					{
						var subject = (string)this.OutlookItem.Subject;
						scope.RecordInformation("subject = " + subject);
					}
					catch (Exception ex)
					{
						if (DmsExceptionHelper.IsSystemException(ex))
						{
							throw;
						}

						DmsRecorder.RecordError(Reasons.ExtensionAttempt, OutlookAdaptersModule.Close, null, ex);
						scope.RecordInformation("NO subject could be retrieved!");
					}

					try
					{
						// IN-CASE-OF WTP-Mail-sighting:
						// Outlook-instance gets prompted for WTP-confirmation and ONLY AFTER-THIS user-interaction is the
						// Outlook-inspector CLOSEABLE!!! if, however, the user does not interact but on the contrary just switch the item/e-mail in Outlook-client
						// => the prompted dialog is suppressed BUT the e-mail-inspector is NOT-closeable!; it aborts and throws an exception!!!
						if (OutlookHelper.IsUserPropertyPresent(this.OutlookItem, "DOCID"))
						{
							scope.RecordInformation("> EMA-mail!");
							this.OutlookItem.Close(OlInspectorClose.olDiscard);
						}
						else
						{
							// IN-CASE-OF some issues with worked e-mails being attempted for CLOSE
							// => if CLOSE throws an exception => CLOSE again with DISCARD to ensure that user does NOT stay with an opened e-mail!
							try
							{
								scope.RecordInformation("> NO EMA-mail!");
								this.OutlookItem.Close(OlInspectorClose.olSave);
							}
							catch (Exception ex2) when (!DmsExceptionHelper.IsSystemException(ex2))
							{
								this.OutlookItem.Close(OlInspectorClose.olDiscard);
								scope.RecordInformation("CLOSED with DISCARD!");
							}
						}

						scope.RecordInformation("Outlook-item CLOSED!");
					}
					catch (Exception ex)
					{
						// Failures of either close path are recorded and not rethrown, so Close
						// returns normally even when the item stays open.
						if (DmsExceptionHelper.IsSystemException(ex))
						{
							throw;
						}

						DmsRecorder.RecordError(Reasons.ExtensionAttempt, OutlookAdaptersModule.Close, null, ex);
						scope.RecordInformation("CLOSE aborted due to exception!");
					}
				}
				catch (Exception ex)
				{
					if (DmsExceptionHelper.IsSystemException(ex))
					{
						throw;
					}

					DmsRecorder.RecordError(Reasons.ExtensionAttempt, OutlookAdaptersModule.Close, null, ex);
				}
			}
		}

		public override string GetDocumentSaveExtension()
		{
			// .MSG is the fallback whenever the setting is empty, unparsable, unmapped or an error
			// occurs.
			var result = ".MSG";
			using (var s = DmsRecorder.RecordScope(Reasons.ExtensionAttempt, OutlookAdaptersModule.GetDefaultSaveExtension, "GetDocumentSaveExtension()", instance: this))
			{
				try
				{
					string saveFormat = SettingsService.OiSettings.OutlookSettings.SaveFormat;
					if (!string.IsNullOrEmpty(saveFormat))
					{
						OlSaveAsType outputSaveFormat;
						// Enum.TryParse without the ignore-case flag is case-sensitive, so the
						// setting must match an OlSaveAsType member name exactly or be a number.
						// Example: "olMHTML" parses and maps to .mht; "OLMHTML" fails to parse and
						// gives .MSG.
						if (!Enum.TryParse(saveFormat, out outputSaveFormat))
						{
							result = ".MSG";
							s.RecordInformation("ausgelesenes saveFormat ist nicht bekannt! = " + saveFormat + "; somit extension: " + result);
						}
						else
						{
							// The upper-cased name chooses the extension; enum members without a
							// case here, and numeric settings such as "3", reach default and keep
							// .MSG.
							switch (saveFormat.ToUpper())
							{
								case "OLMHTML":
									result = ".mht";
									break;
								case "OLHTML":
									result = ".HTML";
									break;
								case "OLMSG":
									result = ".MSG";
									break;
								case "OLMSGUNICODE":
									result = ".MSG";
									break;
								case "OLTEMPLATE":
									result = ".OFT";
									break;
								case "OLTXT":
									result = ".txt";
									break;
								case "OLRTF":
									result = ".rtf";
									break;
								case "OLDOC":
									result = ".doc";
									break;
								default:
									s.RecordInformation("saveFormat = case default: " + saveFormat);
									break;
							}
						}
					}

					s.RecordInformation("saveFormat = " + saveFormat + "; extension: " + result);
				}
				catch (Exception ex)
				{
					if (DmsExceptionHelper.IsSystemException(ex))
					{
						throw;
					}

					// Non-system errors end up only in the recorder, and the method still returns
					// the current result.
					DmsRecorder.RecordError(
						OutlookAdaptersModule.GetDefaultSaveExtension,
						$"Exception aufgetreten in GetDocumentSaveExtension() - exception: {ex}");
				}
			}

			return result;
		}

		public override void ToggleEvents(bool enableEvents)
		{
			// nothing to do for Outlook
		}

		public override string GetProperty(string propertyName, out bool propertyProcessed)
		{
			string result = null;

			if (string.IsNullOrEmpty(propertyName))
			{
				throw new ArgumentNullException(nameof(propertyName), "NO valid property-name given!");
			}

			// Assigned only after the argument check, since an out parameter needs no value when
			// the method throws.
			propertyProcessed = false;

			using (var scope = DmsRecorder.RecordScope(Reasons.ExtensionAttempt, OutlookAdaptersModule.GetProperty, propertyName, instance: this))
			{
				UserProperties userProperties = null;
				UserProperty userProperty = null;

				try
				{
					if (this.OutlookItem != null)
					{
						userProperties = this.OutlookItem.UserProperties;
						// Find looks the name up among the item's custom properties; a null
						// collection also leads to the not-found branch.
						userProperty = userProperties?.Find(propertyName);
						if (userProperty != null)
						{
							// The as-cast turns any non-string value, such as a yes/no property,
							// into null while propertyProcessed is still reported as true.
							result = userProperty.Value as string;
							scope.RecordInformation("user-property '" + propertyName + "' FOUND");

							propertyProcessed = true;
						}
						else
						{
							scope.RecordInformation("NO user-property '" + propertyName + "' found!");
						}
					}
					else
					{
						scope.RecordInformation("ERROR: NO OutlookItem (<null>)!");
					}
				}
				finally
				{
					// Both references go to Nar even when they were never fetched, for example
					// when the item is null.
					this.Nar(userProperty);
					this.Nar(userProperties);
				}

				scope.SetScopeReturnValue($"property processed = {propertyProcessed} | value = {result}");
			}

			return result;
		}

		public override string GetField(string fieldName, out bool fieldProcessed)
		{
			string result = null;
			if (string.IsNullOrEmpty(fieldName))
			{
				throw new ArgumentNullException(nameof(fieldName), "NO valid field-name given!");
			}

			fieldProcessed = false;

			using (var scope = DmsRecorder.RecordScope(Reasons.ExtensionAttempt, OutlookAdaptersModule.GetField, fieldName, instance: this))
			{
				// at the moment, we're ONLY supporting fields from mail-items!
				if (!(this.OutlookItem is MailItem))
				{
					// Non-mail items return null with fieldProcessed false before any strategy
					// lookup.
					scope.RecordInformation("at the moment, pre-selection is ONLY SUPPORTED for MAIL-item!");
					return null;
				}

				Func<string, string> fieldValueStrategy = null;
				string strategyParam = null;
				// Lookup is by the name lower-cased in the current culture, matching how the table
				// keys were built. Example: "CreationDate" becomes "creationdate", which yields
				// Item1 "CreationDate" and GetCreationTimePart, so the result is the item's short
				// date.
				if (this.FieldValueStrategies.ContainsKey(fieldName.ToLower(CultureInfo.CurrentCulture)))
				{
					Tuple<string, Func<string, string>> strategyDataForField = this.FieldValueStrategies[fieldName.ToLower(CultureInfo.CurrentCulture)];

					if (strategyDataForField != null)
					{
						strategyParam = strategyDataForField.Item1;
						fieldValueStrategy = strategyDataForField.Item2;

						scope.RecordInformation("strategy-data: " + strategyParam + " | " + (fieldValueStrategy != null ? "OK" : "<null>"));
					}
					else
					{
						scope.RecordInformation("NO strategy-data for " + fieldName + " -> MISSING");
					}
				}

				if (fieldValueStrategy != null)
				{
					// The strategy receives Item1 as its argument; for entries whose Item1 is null
					// the lambda ignores it and reads the item directly.
					result = fieldValueStrategy(strategyParam);
					scope.RecordInformation("strategy EXECUTED : " + result);
					fieldProcessed = true;
				}
				else
				{
					scope.RecordInformation("NO field-value-strategy for " + fieldName);
				}

				scope.SetScopeReturnValue($"property processed = {fieldProcessed} | value = {result}");
			}

			return result;
		}

		public override void Delete()
		{
			using (var scope = DmsRecorder.RecordScope(
				Reasons.ExtensionAttempt,
				OutlookAdaptersModule.Delete,
				"Outlook-item = " + (this.OutlookItem != null ? "Ok" : "<null>"),
				instance: this))
			{
				try
				{
					// A null item makes Delete a recorded no-op instead of an error.
					if (this.OutlookItem != null)
					{
						scope.RecordInformation($"deleting item '{this.OutlookItem.Subject}'...");
						this.OutlookItem.Delete();
						scope.RecordInformation("Outlook-item DELETED!");
					}
				}
				catch (Exception ex) when (!DmsExceptionHelper.IsSystemException(ex))
				{
					DmsRecorder.RecordError(Reasons.ExtensionAttempt, OutlookAdaptersModule.Delete, null, ex);
				}
			}
		}

		#region IDisposable

		/// <summary>
		/// Sealed so subclasses cannot bypass the single Dispose(true) path; SuppressFinalize is
		/// called because all cleanup already ran.
		/// </summary>
		public sealed override void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		#endregion

		#region Protected methods

		/// <summary>
		/// Outlook items have no Office document properties, so null is returned for the base
		/// class.
		/// </summary>
		protected override DocumentProperties DocumentProperties => null;

		#endregion

		#region Private Properties

		/// <summary>
		/// Dynamic so members such as Subject, Save, Close, Attachments and UserProperties bind at
		/// runtime against whatever Outlook item type was given.
		/// </summary>
		private dynamic OutlookItem { get; set; }

		private bool IsDisposed { get; set; }

		private IReadOnlyDictionary<string, Tuple<string, Func<string, string>>> FieldValueStrategies
		{
			get
			{
				// Built once on first use and reused; the delegates capture this instance, so they
				// always read the current OutlookItem.
				if (this._fieldValueStrategies == null)
				{
					// Several keys share a strategy and differ only in Item1: "BC" and "BCC" both
					// read the BCC property, and the Date and Time variants share one method that
					// splits on the name passed in.
					this._fieldValueStrategies = new Dictionary<string, Tuple<string, Func<string, string>>>
					{
						["AttachmentsCount".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(null, this.GetAttachmentsCount),
						["BC".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>("BCC", this.GetMailItemField),
						["BCC".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>("BCC", this.GetMailItemField),
						["Body".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(null, fieldName => this.OutlookItem.Body),
						["Categories".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(null, fieldName => this.OutlookItem.Categories),
						["CC".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>("CC", this.GetMailItemField),
						["CreationDate".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>("CreationDate", this.GetCreationTimePart),
						["CreationTime".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>("CreationTime", this.GetCreationTimePart),
						["EntryID".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(null, fieldName => this.OutlookItem.EntryID),
						["Flagstatus".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>("FlagStatus", this.GetMailItemField),
						["Folder".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>("Folder", this.GetParentFolderHierarchy),
						["Importance".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(null, fieldName => this.OutlookItem.Importance.ToString()),
						["Parent".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(null, fieldName => this.OutlookItem.Parent?.Name),
						["ReceivedDate".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>("ReceivedDate", this.GetReceivedTimePartForMailAndMeeting),
						["ReceivedTime".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>("ReceivedTime", this.GetReceivedTimePartForMailAndMeeting),
						["Recipients".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>("Recipients", this.GetAllRecipients),
						["SenderName".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>("SenderName", this.GetMailItemField),
						["Size".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(null, fieldName => this.OutlookItem.Size.ToString()),
						["To".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>("To", this.GetMailItemField),
						["Subject".ToLower(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(null, fieldName => this.OutlookItem.Subject)
					};
				}

				return this._fieldValueStrategies;
			}
		}

		#endregion

		#region Private methods

		private void Dispose(bool disposing)
		{
			// IsDisposed makes repeated calls no-ops, so Disposed is raised at most once.
			if (!this.IsDisposed)
			{
				// Clearing NativeDocument releases this adapter's hold on the Outlook item, and
				// the application adapter is dropped as well.
				this.NativeDocument = null;
				this.ApplicationAdapter = null;

				if (disposing)
				{
					// Subscribers are notified only on the explicit Dispose path.
					this.Disposed?.Invoke(this, EventArgs.Empty);
				}

				this.IsDisposed = true;
			}
		}

		private string GetSubject()
		{
			return this.OutlookItem.Subject;
		}

		private void AddUserProperty(string propertyName, OlUserPropertyType propertyType, string propertyValue)
		{
			// parameters validation
			if (this.OutlookItem == null)
			{
				throw new MemberAccessException("NO native Outlook-item!");
			}

			if (string.IsNullOrEmpty(propertyName))
			{
				throw new ArgumentNullException(nameof(propertyName), "NO property-name given!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.ExtensionAttempt, OutlookAdaptersModule.AddUserProperty, propertyName + " | " + propertyValue, instance: this))
			{
				UserProperties userProperties = null;
				UserProperty currentProperty = null;
				try
				{
					userProperties = this.OutlookItem.UserProperties;
					// Find returning null means the property does not exist yet; Add then creates
					// it without adding it to the folder fields, which is what the false argument
					// selects.
					currentProperty = userProperties.Find(propertyName);
					if (currentProperty == null)
					{
						currentProperty = userProperties.Add(propertyName, propertyType, false, Type.Missing);
						scope.RecordInformation("property '" + propertyName + "' ADDED!");
					}

					if (currentProperty != null)
					{
						// The value is set whether the property was just created or already
						// existed, so repeated calls overwrite rather than duplicate.
						currentProperty.Value = propertyValue;
						scope.RecordInformation("property-value SET");
					}
				}
				catch (Exception ex)
				{
					if (DmsExceptionHelper.IsSystemException(ex))
					{
						throw;
					}

					// Non-system failures are recorded but not rethrown, so SaveAs finishes even
					// if the flag could not be written.
					DmsRecorder.RecordError(Reasons.ExtensionAttempt, OutlookAdaptersModule.AddUserProperty, null, ex);
				}
				finally
				{
					this.Nar(currentProperty);
					this.Nar(userProperties);
				}
			}
		}

		private void NativeSave()
		{
			try
			{
				this.OutlookItem.Save();
				DmsRecorder.RecordInformation(Reasons.ExtensionAttempt, OutlookAdaptersModule.NativeSave, "Save SUCCESSFULLY DONE!");
			}
			catch (Exception ex)
			{
				if (DmsExceptionHelper.IsSystemException(ex))
				{
					throw;
				}

				// Non-system save failures are logged as information first, then recorded as an
				// error, and swallowed; the caller sees success.
				DmsRecorder.RecordInformation(Reasons.ExtensionAttempt, OutlookAdaptersModule.NativeSave, "----- following exception is NO ERROR in EMA-context -----");
				DmsRecorder.RecordError(Reasons.ExtensionAttempt, OutlookAdaptersModule.NativeSave, null, ex);
			}
		}

		private void NativeSaveAs(string saveAsFullFileName, bool beAwareOfMacros = false)
		{
			// olMSGUnicode is used when the setting is empty or does not parse.
			var dmsSaveFormat = OlSaveAsType.olMSGUnicode;
			using (var s = DmsRecorder.RecordScope(Reasons.ExtensionAttempt, OutlookAdaptersModule.NativeSaveAs, saveAsFullFileName, instance: this))
			{
				try
				{
					var saveFormatString = SettingsService.OiSettings.OutlookSettings.SaveFormat;
					if (!string.IsNullOrEmpty(saveFormatString) && !Enum.TryParse(saveFormatString, out dmsSaveFormat))
					{
						dmsSaveFormat = OlSaveAsType.olMSGUnicode;
					}

					s.RecordInformation("saveFormat = " + saveFormatString);

					this.OutlookItem.SaveAs(saveAsFullFileName, dmsSaveFormat);
					s.RecordInformation("native SaveAs DONE!");
				}
				catch (Exception ex)
				{
					if (DmsExceptionHelper.IsSystemException(ex))
					{
						throw;
					}

					// Non-system errors are recorded and rethrown, so SaveAs does not flag a
					// failed native save as archived.
					DmsRecorder.RecordError(Reasons.ExtensionAttempt, OutlookAdaptersModule.NativeSaveAs, null, ex);
					throw;
				}
			}
		}

		#endregion

		# region OLFBEF internal field-value strategies

		private string GetAttachmentsCount(string fieldName)
		{
			string result;
			using (var s = DmsRecorder.RecordScope(Reasons.SuppressedError, OutlookAdaptersModule.GetAttachmentsCount, instance: this))
			{
				Attachments attachments = null;

				try
				{
					attachments = this.OutlookItem.Attachments;
					// Returns the count as text in the current culture, or an empty string when
					// the collection is null or reading it fails.
					result = attachments?.Count.ToString(CultureInfo.CurrentCulture) ?? string.Empty;
				}
				catch (Exception ex)
				{
					if (DmsExceptionHelper.IsSystemException(ex))
					{
						throw;
					}

					DmsRecorder.RecordError(Reasons.ExtensionAttempt, OutlookAdaptersModule.GetAttachmentsCount, null, ex);
					result = string.Empty;
				}
				finally
				{
					this.Nar(attachments);
				}

				s.SetScopeReturnValue("attachments-count = " + result);
			}

			return result;
		}

		private string GetMailItemField(string fieldName)
		{
			string result = null;
			if (string.IsNullOrEmpty(fieldName))
			{
				throw new ArgumentNullException(nameof(fieldName), "NO field-name given!");
			}

			using (var s = DmsRecorder.RecordScope(Reasons.SuppressedError, OutlookAdaptersModule.GetMailItemField, fieldName, instance: this))
			{
				if (this.OutlookItem is MailItem mailItem)
				{
					// Reads the named public property from the COM object through reflection; the
					// as-cast returns null for any value that is not a string, and nothing catches
					// failures here.
					result = mailItem.GetType().InvokeMember(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, mailItem, null) as string;
					s.RecordInformation("field-value retrieved for " + fieldName);
				}
				else
				{
					s.RecordInformation("WARNING: current Outlook-item is NOT a mail-item!");
				}

				s.SetScopeReturnValue("field = " + fieldName + " -> value = " + result);
			}

			return result;
		}

		private string GetCreationTimePart(string fieldName)
		{
			var result = string.Empty;

			if (string.IsNullOrEmpty(fieldName))
			{
				throw new ArgumentNullException(nameof(fieldName), "NO field-name given!");
			}

			using (var s = DmsRecorder.RecordScope(Reasons.SuppressedError, OutlookAdaptersModule.GetCreationTimePart, fieldName, instance: this))
			{
				DateTime creationTime = this.OutlookItem.CreationTime;
				// A creation time dated in a later year than the current one is replaced by now
				// only for CreationDate. Example: such a value gives today's short date for
				// CreationDate, but for CreationTime it fails the year check below and yields an
				// empty string.
				if (creationTime.Year > DateTime.Now.Year && string.Equals(fieldName, "CreationDate", StringComparison.OrdinalIgnoreCase))
				{
					creationTime = DateTime.Now;
				}

				if (creationTime.Year <= DateTime.Now.Year)
				{
					// "d" gives the culture's short date and "T" its long time, both formatted in
					// the current culture.
					result = string.Equals(fieldName, "CreationDate", StringComparison.OrdinalIgnoreCase)
						? $"{creationTime:d}"
						: $"{creationTime:T}";
				}

				s.SetScopeReturnValue(fieldName + " -> " + result);
			}

			return result;
		}

		private string GetReceivedTimePartForMailAndMeeting(string fieldName)
		{
			string result = string.Empty;
			if (string.IsNullOrEmpty(fieldName))
			{
				throw new ArgumentNullException(nameof(fieldName), "NO field-name given!");
			}

			var mailItem = this.OutlookItem as MailItem;
			var meetingItem = this.OutlookItem as MeetingItem;
			// Only mail and meeting items have a received time; any other type throws before the
			// scope opens.
			if (mailItem == null && meetingItem == null)
			{
				throw new ArgumentNullException(nameof(fieldName), "INVALID item-type for " + fieldName);
			}

			using (var s = DmsRecorder.RecordScope(Reasons.SuppressedError, OutlookAdaptersModule.GetCreationTimePart, fieldName, instance: this))
			{
				DateTime receivedTime = this.OutlookItem.ReceivedTime;
				// Same rule as GetCreationTimePart: a later-year value becomes now for
				// ReceivedDate and yields an empty string for ReceivedTime.
				if (receivedTime.Year > DateTime.Now.Year && string.Equals(fieldName, "ReceivedDate", StringComparison.OrdinalIgnoreCase))
				{
					receivedTime = DateTime.Now;
				}

				if (receivedTime.Year <= DateTime.Now.Year)
				{
					result = string.Equals(fieldName, "ReceivedDate", StringComparison.OrdinalIgnoreCase)
						? $"{receivedTime:d}"
						: $"{receivedTime:T}";
				}

				s.SetScopeReturnValue(fieldName + " -> " + result);
			}

			return result;
		}

		private string GetParentFolderHierarchy(string fieldName)
		{
			string result;
			using (var s = DmsRecorder.RecordScope(Reasons.SuppressedError, OutlookAdaptersModule.GetParentFolderHierarchy, fieldName, instance: this))
			{
				dynamic curParentFolder = this.OutlookItem.Parent;
				// The path is built bottom-up, starting with the item's own folder and no name
				// collected yet.
				result = this.GetParentFolderName(curParentFolder, null);

				s.RecordInformation("resulting folder = " + result);
			}

			return result;
		}

		private string GetParentFolderName(dynamic folder, string currentFolderName)
		{
			string result = currentFolderName;
			if (folder != null)
			{
				if (folder.Parent != null)
				{
					var isParentValid = false;
					try
					{
						// Reading the parent's name may fail or be empty at the top of the
						// hierarchy; either way recursion stops at this folder.
						isParentValid = !string.IsNullOrEmpty(folder.Parent.Name);
					}
					catch (Exception ex)
					{
						if (DmsExceptionHelper.IsSystemException(ex))
						{
							throw;
						}
					}

					// The current folder's name is put in front of what was collected so far.
					// Example: Inbox under a folder Mailbox whose parent has no readable name
					// gives "Inbox" first and then "Mailbox\Inbox".
					result = !string.IsNullOrEmpty(result)
						? $"{folder.Name}\\{result}"
						: folder.Name;

					if (isParentValid)
					{
						result = this.GetParentFolderName(folder.Parent, result);
					}

					// Each folder visited on this branch, including the one passed in by
					// GetParentFolderHierarchy, is handed to Nar after its name and parent were
					// used.
					this.Nar(folder);
				}
				else
				{
					// A folder with no parent still prepends its name followed by a backslash;
					// with nothing collected yet this gives the name plus a trailing backslash.
					result = $"{folder.Name}\\{result}";
				}
			}

			return result;
		}

		private string GetAllRecipients(string fieldName)
		{
			string result = null;
			using (var s = DmsRecorder.RecordScope(Reasons.SuppressedError, OutlookAdaptersModule.GetAllRecipients, fieldName, instance: this))
			{
				if (this.OutlookItem is MailItem mailItem)
				{
					Recipients recipients = null;
					try
					{
						recipients = mailItem.Recipients;
						var stringBuilder = new StringBuilder();
						// Recipient names are joined with "; " in collection order. Example: two
						// recipients A and B give "A; B", and no recipients give an empty string.
						foreach (Recipient recipient in recipients)
						{
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append("; ");
							}

							stringBuilder.Append(recipient.Name);
							// Each recipient is handed to Nar once its name has been appended.
							this.Nar(recipient);
						}

						result = stringBuilder.ToString();
					}
					finally
					{
						this.Nar(recipients);
					}
				}
				else
				{
					s.RecordInformation("WARNING: Outlook-item is NO mail-item!");
				}

				s.SetScopeReturnValue("recipients = " + result);
			}

			return result;
		}

		# endregion
	}
}

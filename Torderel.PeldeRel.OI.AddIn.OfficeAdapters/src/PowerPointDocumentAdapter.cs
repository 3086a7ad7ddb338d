/*
 * Wraps one open presentation from the PowerPoint interop library behind the document-adapter
 * contract, so callers can read properties, save, save under another name, close and update
 * hyperlinks without touching interop types. The caller hands in the presentation through
 * NativeDocument. Every other member reads it back through PowerPointDocument, and most of them
 * throw or return null while it is unset. Property reads first try a lazily built table that maps
 * upper-cased names to a built-in property name and a getter, and then fall back to the custom
 * property collection. Close clears the presentation and starts a delayed check that may quit the
 * application, and Dispose drops both references and raises Disposed once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.ExtensionMethods;
using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;
using Torderel.PeldeRel.OI.AddIn.SettingsModel;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
#pragma warning disable 618

	/// <summary>
	/// Adapter for a single presentation. It is declared as an IOfficeDocumentAdapter service with
	/// the given argument, and its parameterless constructor leaves every reference unset until
	/// NativeDocument and ApplicationAdapter are assigned.
	/// </summary>
	[DmsService(typeof(IOfficeDocumentAdapter), Argument = @"Microsoft PowerPoint")]
	public class PowerPointDocumentAdapter
		: DocumentAdapterBase
	{
		#region ctor

		public PowerPointDocumentAdapter()
		{
		}

		#endregion

		#region private Properties

		/// <summary>
		/// Holds the wrapped presentation. It is written only through the NativeDocument setter,
		/// Close and Dispose, and it is null before assignment, after Close and after Dispose.
		/// </summary>
		private Presentation PowerPointDocument { get; set; }
		/// <summary>
		/// Set once by Dispose(bool), so later Dispose calls do nothing and Disposed is raised at
		/// most once.
		/// </summary>
		private bool IsDisposed { get; set; }

		/// <summary>
		/// Table of well-known property names. Each key is the upper-cased caller name. Item1 is
		/// the built-in property name handed to the getter, and Item2 is the getter itself.
		/// Example: "last save date" is upper-cased to "LAST SAVE DATE", which gives ("Last save
		/// time", GetDatePartOfDateTimeProperty), so the date part of the last save time is
		/// returned. Entries with an empty Item1 use lambdas that ignore their argument.
		/// </summary>
		private IReadOnlyDictionary<string, Tuple<string, Func<string, string>>> PropertyStrategies
		{
			get
			{
				// The table is built on first access and reused afterwards. The lambdas read
				// PowerPointDocument when they are called, not when they are built, so the table
				// stays valid if NativeDocument is later replaced.
				if (_propertyStrategies == null)
				{
					// Keys are upper-cased with the current culture, the same way
					// GetWellKnownDocumentPropertyValue upper-cases its lookup name, so matching
					// ignores case under that culture. The three Creation entries all read
					// "Creation date" and differ only in which part of it they return.
					_propertyStrategies = new Dictionary<string, Tuple<string, Func<string, string>>>
											  {
												  [@"Author".ToUpper(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(
																										@"Author"
																										, GetBuiltInDocumentProperty
																										)
												  , [@"Category".ToUpper(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(
																											@"Category"
																											, GetBuiltInDocumentProperty
																											)
												  , [@"Company".ToUpper(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(
																										   @"Company"
																										   , GetBuiltInDocumentProperty
																										   )
												  , [@"Creation Date".ToUpper(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(
																												 @"Creation date"
																												 , GetDatePartOfDateTimeProperty
																												 )
												  , [@"Creation Time".ToUpper(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(
																												 @"Creation date"
																												 , GetTimePartOfDateTimeProperty
																												 )
												  , [@"Creation DateTime".ToUpper(CultureInfo.CurrentCulture)] =
														new Tuple<string, Func<string, string>>(@"Creation date", GetDateTimePartOfDateTimeProperty)
												  , [@"Comments".ToUpper(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(
																											@"Comments"
																											, GetBuiltInDocumentProperty
																											)
												  , [@"Format".ToUpper(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(
																										  @"Format"
																										  , GetBuiltInDocumentProperty)
												  , [@"Fullname".ToUpper(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(
																											string.Empty
																											, a => PowerPointDocument.FullName
																											)
												  , [@"Fulltext".ToUpper(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(
																											string.Empty
																											, GetFulltextDocumentProperty
																											)
												  , [@"Keywords".ToUpper(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(
																											@"Keywords"
																											, GetBuiltInDocumentProperty
																											)
												  , [@"Last Author".ToUpper(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(
																											   @"Last Author"
																											   , GetBuiltInDocumentProperty
																											   )
												  , [@"Last Print Date".ToUpper(CultureInfo.CurrentCulture)] =
														new Tuple<string, Func<string, string>>(@"Last Print Date", GetDateTimePartOfDateTimeProperty)
												  , [@"Last Save DateTime".ToUpper(CultureInfo.CurrentCulture)] =
														new Tuple<string, Func<string, string>>(@"Last save time", GetDateTimePartOfDateTimeProperty)
												  , [@"Last Save Date".ToUpper(CultureInfo.CurrentCulture)] =
														new Tuple<string, Func<string, string>>(@"Last save time", GetDatePartOfDateTimeProperty)
												  , [@"Last Save Time".ToUpper(CultureInfo.CurrentCulture)] =
														new Tuple<string, Func<string, string>>(@"Last save time", GetTimePartOfDateTimeProperty)
												  , [@"Manager".ToUpper(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(
																										   @"Manager"
																										   , GetBuiltInDocumentProperty
																										   )
												  , [@"Name".ToUpper(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(
																										string.Empty
																										, a => PowerPointDocument.Name
																										)
												  , [@"Number of slides".ToUpper(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(
																													@"Number of slides"
																													, GetBuiltInDocumentProperty
																													)
												  , [@"Path".ToUpper(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(
																										string.Empty
																										, a => PowerPointDocument.Path
																										)
												  , [@"Revision Number".ToUpper(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(
																												  @"Revision number"
																												  , GetBuiltInDocumentProperty
																												  )
												  , [@"Subject".ToUpper(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(
																										   @"Subject"
																										   , GetBuiltInDocumentProperty
																										   )
												  , [@"Template".ToUpper(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(
																											@"Template"
																											, GetBuiltInDocumentProperty
																											)
												  , [@"Title".ToUpper(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(
																										 @"Title"
																										 , GetBuiltInDocumentProperty
																										 )
												  , [@"Version".ToUpper(CultureInfo.CurrentCulture)] = new Tuple<string, Func<string, string>>(
																										   string.Empty
																										   , a => PowerPointDocument.Application.Version
																										   )
											  };
				}

				// The same dictionary instance is returned on every call after the first.
				return _propertyStrategies;
			}
		}

		/// <summary>
		/// Backing field for PropertyStrategies; null until the first read.
		/// </summary>
		private IReadOnlyDictionary<string, Tuple<string, Func<string, string>>> _propertyStrategies;
		/// <summary>
		/// Raised from Dispose(bool) only when disposing is true, after both references have been
		/// cleared.
		/// </summary>
		public override event EventHandler Disposed;

		#endregion

		#region protected Methods

		/// <inheritdoc cref="DocumentAdapterBase" />
		protected override DocumentProperties DocumentProperties => PowerPointDocument.CustomDocumentProperties;

		/// <inheritdoc cref="DocumentAdapterBase" />
		protected override void DeliverDocumentMetadata(IDictionary<string, string> documentMetadata)
		{
			// A null dictionary is ignored without recording anything. Otherwise the custom
			// properties are copied into it inside one recorder scope.
			if (documentMetadata != null)
			{
				using (var scope = DmsRecorder.RecordScope(
														   Reasons.Metadata
														   , DocumentAdaptersModule.WordDeliverDocumentMetadata
														   , null
														   , null
														   , this
														   ))
				{
					// The scope is handed down so every added entry is recorded under this
					// delivery.
					CopyPowerpointCustomDocumentPropertiesToDocumentMetadataDictionary(documentMetadata, scope);
				}
			}
		}

		#endregion

		#region Dispose

		/// <inheritdoc cref="DocumentAdapterBase" />
		public sealed override void Dispose()
		{
			// Calls Dispose(true), so Disposed is raised; the IsDisposed flag makes repeated calls
			// harmless no-ops.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Drops the references without touching the presentation itself. A disposed adapter
		/// therefore behaves like an unassigned one, and members that need PowerPointDocument throw
		/// or return null.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!IsDisposed)
			{
				// Goes through the NativeDocument setter, which also clears PowerPointDocument.
				NativeDocument = null;
				ApplicationAdapter = null;

				if (disposing)
				{
					Disposed?.Invoke(this, EventArgs.Empty);
				}

				// Set last, so a second call after a completed first one skips the whole block.
				IsDisposed = true;
			}
		}

		#endregion

		#region IOfficeDocumentAdapter Members

		/// <inheritdoc />
		public override IOfficeApplicationAdapter ApplicationAdapter { get; set; }

		/// <inheritdoc />
		public override object NativeDocument
		{
			get
			{
				return PowerPointDocument;
			}

			set
			{
				// Any object that is not a Presentation, including null, leaves PowerPointDocument
				// null without an error.
				PowerPointDocument = value as Presentation;
			}
		}

		/// <inheritdoc />
		public override string FullPath
		{
			get
			{
				string result = null;

				if (PowerPointDocument != null)
				{
					// Path is the folder that holds the file, not the full file name; FullFileName
					// returns that.
					result = PowerPointDocument.Path;
				}

				return result;
			}
		}

		/// <inheritdoc />
		public override string Name
		{
			get
			{
				string result = null;

				if (PowerPointDocument != null)
				{
					result = PowerPointDocument.Name;
				}

				return result;
			}
		}

		/// <inheritdoc />
		public override string FullFileName
		{
			get
			{
				string result = null;

				if (PowerPointDocument != null)
				{
					result = PowerPointDocument.FullName;
				}

				return result;
			}
		}

		/// <inheritdoc />
		public override bool Modified
		{
			get
			{
				// With no presentation the null-conditional gives null, which is not msoFalse, so
				// the result is false.
				return PowerPointDocument?.Saved == MsoTriState.msoFalse;
			}

			set
			{
				// No null check here, so assigning Modified needs a presentation. True maps to
				// Saved = msoFalse, and false maps to Saved = msoTrue.
				PowerPointDocument.Saved = value
											   ? MsoTriState.msoFalse
											   : MsoTriState.msoTrue;
			}
		}

		/// <inheritdoc />
		public override bool ReadOnly
		{
			get
			{
				var result = false;
				var readOnlyState = PowerPointDocument.ReadOnly;
				// Both true values of the tri-state count as read-only. msoFalse and the other
				// values give false.
				if ((readOnlyState == MsoTriState.msoCTrue)
					|| (readOnlyState == MsoTriState.msoTrue))
					result = true;

				return result;
			}
		}

		/// <inheritdoc />
		public override bool HasMacros
		{
			get
			{
				// Reports whether the presentation carries a VBA project; reading it needs a
				// presentation.
				return PowerPointDocument.HasVBProject;
			}
		}

		/// <inheritdoc />
		public override void SaveAs(string saveFullName, bool beAwareOfMacros = false)
		{
			// A null or empty target name is rejected before any recording starts.
			if (string.IsNullOrEmpty(saveFullName))
				throw new ArgumentNullException(nameof(saveFullName), @"NO save-fullname");

			using (var scope = DmsRecorder.RecordScope(
													   Reasons.Usage
													   , DocumentAdaptersModule.PowerPointSaveAs
													   , saveFullName
													   , null
													   , this
													   ))
			{
				try
				{
					// The existence check runs with true here and with false in Save, before any
					// native call is made.
					GuardFileDoesAlreadyExist(saveFullName, true);

					// The native save is wrapped in a guard obtained from NativeSaveAsGuardian and
					// in GuardSaveAsAction, which receives NativeSaveAs together with the name and
					// the macro flag. "SaveAs DONE" is recorded only if neither of them throws.
					using (NativeSaveAsGuardian.GetNativeSaveAsGuard())
					{
						GuardSaveAsAction(NativeSaveAs, saveFullName, beAwareOfMacros);
						scope.RecordInformation(@"SaveAs DONE");
					}
				}
				catch (Exception ex)
				{
					// Exceptions for which IsSystemException is true are rethrown without
					// recording. All others are recorded as errors and then rethrown as well, so
					// the caller always sees the failure.
					if (ex.IsSystemException())
						throw;

					DmsRecorder.RecordError(Reasons.Usage, DocumentAdaptersModule.PowerPointSaveAs, null, ex);
					throw;
				}
			}
		}

		/// <inheritdoc />
		public override void Save()
		{
			// Save, Close and ToggleEvents all require an assigned presentation and throw
			// MemberAccessException otherwise.
			if (PowerPointDocument == null)
				throw new MemberAccessException(@"NO native PowerPoint-presentation!");

			using (var scope = DmsRecorder.RecordScope(
													   Reasons.Usage
													   , DocumentAdaptersModule.PowerPointSave
													   , PowerPointDocument.FullName
													   , null
													   , this
													   ))
			{
				try
				{
					// Checked against the presentation's current full name, because Save writes to
					// the existing file.
					GuardFileDoesAlreadyExist(PowerPointDocument.FullName, false);

					GuardSaveAction(NativeSave);
					// Records the Saved state as it stands right after the save.
					scope.RecordInformation($@"SAVE done -> {PowerPointDocument.Saved}");
				}
				catch (Exception ex)
				{
					if (ex.IsSystemException())
						throw;

					DmsRecorder.RecordError(Reasons.Usage, DocumentAdaptersModule.PowerPointSave, null, null);
					throw;
				}
			}
		}

		/// <inheritdoc />
		public override void Close()
		{
			if (PowerPointDocument == null)
				throw new MemberAccessException(@"NO native PowerPoint-presentation!");

			using (DmsRecorder.RecordScope(
										   Reasons.Usage
										   , DocumentAdaptersModule.PowerPointClose
										   , PowerPointDocument.Name
										   , null
										   , this
										   ))
			{
				try
				{
					// The application reference is taken before closing, because the presentation
					// is cleared below and is no longer usable after Close.
					var currentPowerPointApplication = PowerPointDocument.Application;
					PowerPointDocument.Close();
					// The closed presentation is passed to Nar and then the property is cleared,
					// so later calls on this adapter see no presentation.
					Nar(PowerPointDocument);
					PowerPointDocument = null;

					// TryToQuitApplication is async void and returns at its first await. Close
					// therefore finishes before the delayed check for remaining presentations
					// runs, and failures in that check are handled inside it.
					TryToQuitApplication(currentPowerPointApplication);
				}
				catch (Exception ex)
				{
					if (ex.IsSystemException())
						throw;

					DmsRecorder.RecordError(Reasons.Usage, DocumentAdaptersModule.PowerPointClose, null, null);
					throw;
				}
			}
		}

		/// <inheritdoc />
		public override string GetDocumentSaveExtension()
		{
			// Always null for presentations.
			return null;
		}

		/// <inheritdoc />
		public override void ToggleEvents(bool enableEvents)
		{
			if (PowerPointDocument == null) throw new MemberAccessException(@"NO native PowerPoint-presentation!");

			// Only records the requested state; events are neither enabled nor disabled.
			using (var scope = DmsRecorder.RecordScope(Reasons.Usage, DocumentAdaptersModule.PowerPointToggleEvents, enableEvents.ToString(), null, this))
			{
				scope.RecordInformation(@"NOT supported!");
			}
		}

		/// <inheritdoc />
		public override string GetProperty(string propertyName, out bool propertyProcessed)
		{
			if (string.IsNullOrEmpty(propertyName))
				throw new ArgumentNullException(nameof(propertyName), @"NO valid property-name given!");

			string result;

			using (var scope = DmsRecorder.RecordScope(
													   Reasons.Usage
													   , DocumentAdaptersModule.PowerPointGetProperty
													   , propertyName
													   , null
													   , this
													   ))
			{
				// Well-known names are tried first. Example: "Title" is answered from the built-in
				// Title property, while a name missing from the table, such as "ProjectNo", falls
				// through to the custom properties.
				result = GetWellKnownDocumentPropertyValue(propertyName, out propertyProcessed);
				scope.RecordInformation($@"well-known processed = {propertyProcessed}");

				// propertyProcessed as finally returned comes from whichever lookup ran last.
				if (propertyProcessed == false)
				{
					result = GetDocumentPropertyValueFromCustomDocumentProperties(propertyName, out propertyProcessed);
					scope.RecordInformation($@"customDocumentProperties-col processed = {propertyProcessed}");
				}

				scope.SetScopeReturnValue($@"property processed = {propertyProcessed} | value = {result}");
			}

			return result;
		}

		#endregion IOfficeDocumentAdapter Members

		/// <summary>
		/// Looks up the name in PropertyStrategies and runs the matching getter with its built-in
		/// property name. propertyProcessed becomes true whenever a getter ran, even if it returned
		/// null or an empty string.
		/// </summary>
		private string GetWellKnownDocumentPropertyValue(string propertyName, out bool propertyProcessed)
		{
			string result = null;
			if (string.IsNullOrEmpty(propertyName))
				throw new ArgumentNullException(nameof(propertyName), @"NO valid property-name given!");

			propertyProcessed = false;

			using (var scope = DmsRecorder.RecordScope(
													   Reasons.Usage
													   , DocumentAdaptersModule.PowerpointGetWellKnownDocumentPropertyValue
													   , propertyName
													   , null
													   , this
													   ))
			{
				// Upper-casing with the current culture matches how the table keys were built.
				var propertyNameUpper = propertyName.ToUpper(CultureInfo.CurrentCulture);

				if (PropertyStrategies.ContainsKey(propertyNameUpper))
				{
					var builtInProperty = PropertyStrategies[propertyNameUpper].Item1;
					var propertyGetterStrategy = PropertyStrategies[propertyNameUpper].Item2;

					if (propertyGetterStrategy != null)
					{
						result = propertyGetterStrategy(builtInProperty);
						propertyProcessed = true;
					}
				}
				else
				{
					scope.RecordInformation($@"NO well-known-prop-strategy for '{propertyNameUpper}'");
				}

				scope.SetScopeReturnValue($@"property processed = {propertyProcessed} | value = {result}");
			}

			return result;
		}

		/// <summary>
		/// Reads a custom document property by its exact name. propertyProcessed is true only when
		/// the collection is non-empty and the indexer returned without throwing. An empty
		/// collection or a failed lookup leaves null and false.
		/// </summary>
		private string GetDocumentPropertyValueFromCustomDocumentProperties(string propertyName, out bool propertyProcessed)
		{
			string result = null;

			if (string.IsNullOrEmpty(propertyName))
				throw new ArgumentNullException(nameof(propertyName), @"NO propertyName given!");

			propertyProcessed = false;

			using (var scope = DmsRecorder.RecordScope(
													   Reasons.Usage
													   , DocumentAdaptersModule.PowerpointGetDocumentPropertyValueFromCustomDocumentProperties
													   , propertyName
													   , null
													   , this
													   ))
			{
				// Native metadata is requested once if it has not been provided yet. If it still
				// is not provided afterwards, that is only recorded and the lookup continues
				// regardless.
				if (NativeDocumentMetadataProvided == false)
					ProvideNativeDocumentMetadata(ApplicationAdapter.NativeApplication, 2);
				if (NativeDocumentMetadataProvided == false)
					scope.RecordInformation($@"ERROR: providing the native metadata from BSO!");

				DocumentProperties custDocProps = null;
				DocumentProperty documentProperty = null;

				try
				{
					custDocProps = PowerPointDocument.CustomDocumentProperties;

					// With no custom properties at all, the indexer is never called.
					if (custDocProps.Count > 0)
					{
						documentProperty = custDocProps[propertyName];
						// A property that came back as null yields a null result, yet it still
						// counts as processed.
						result = documentProperty?.Value;
						scope.RecordInformation($@"custDocProp {documentProperty?.Name} FOUND");
						propertyProcessed = true;
					}
					else
					{
						scope.RecordInformation($@"NO custDocProp in document.");
					}
				}
				catch (Exception ex)
				{
					if (ex.IsSystemException())
						throw;
					// COMExceptions, such as those raised by the indexer, are swallowed without an
					// error record. Other non-system exceptions are recorded. In both cases the
					// method returns normally with the values set before the failure.
					if (ex is COMException == false)
						DmsRecorder.RecordError(Reasons.Usage, DocumentAdaptersModule.PowerpointGetDocumentPropertyValueFromCustomDocumentProperties, null, ex);
				}
				finally
				{
					// Both objects are passed to Nar whether the lookup succeeded or not; a null
					// one is passed when it was never obtained.
					Nar(documentProperty);
					Nar(custDocProps);
				}

				scope.SetScopeReturnValue($@"property processed = '{propertyProcessed}' | value = {result}");
			}

			return result;
		}

		#region private Methods

		/// <summary>
		/// Adds every custom property as name and value to the caller's dictionary, recording each
		/// addition. A failure, such as Add rejecting a name already present, stops the loop. A
		/// non-system exception is then recorded and swallowed, and the entries added so far
		/// remain.
		/// </summary>
		private void CopyPowerpointCustomDocumentPropertiesToDocumentMetadataDictionary(IDictionary<string, string> documentMetadata, IRecorderScope scope)
		{
			DocumentProperties docProps = null;

			try
			{
				docProps = PowerPointDocument.CustomDocumentProperties;
				scope.RecordInformation($@"delivering {docProps.Count} doc-metadata");

				if (docProps.Count > 0)
				{
					foreach (DocumentProperty docProp in docProps)
					{
						try
						{
							documentMetadata.Add(docProp.Name, Convert.ToString((object)docProp.Value, CultureInfo.CurrentCulture));
							scope.RecordInformation($@"ADDED: {docProp.Name} | {docProp.Value}");
						}
						finally
						{
							// Each enumerated property is passed to Nar even when Add throws for
							// it.
							Nar(docProp);
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (ex.IsSystemException())
					throw;

				// Non-system failures are recorded here and not rethrown, so
				// DeliverDocumentMetadata returns normally.
				DmsRecorder.RecordError(Reasons.Usage, DocumentAdaptersModule.WordDeliverDocumentMetadata, null, ex);
			}
			finally
			{
				Nar(docProps);
			}
		}

		/// <inheritdoc cref="DocumentAdapterBase" />
		protected override void DoUpdateOfModifiedLink(IOfficeDocumentLinkAdapter documentLink)
		{
			// Only a null link throws. A link of another type, or one without a native hyperlink,
			// is recorded and left unchanged.
			if (documentLink == null)
				throw new ArgumentNullException(nameof(documentLink), @"NO document-link given!");

			using (var scope = DmsRecorder.RecordScope(
													   Reasons.Usage
													   , DocumentAdaptersModule.PowerPointDoUpdateOfModifiedLink
													   , documentLink.DisplayName
													   , null
													   , this
													   ))
			{
				// Only DocumentLinkAdapter instances expose the native hyperlink; any other
				// implementation yields null here.
				Hyperlink hyperlink = (documentLink as DocumentLinkAdapter)?.NativeHyperLink;
				scope.RecordInformation($@"native hyper-link = {(hyperlink != null ? @"OK" : @"<null>")}");

				if (hyperlink != null)
				{
					// The three values are copied from the link adapter: Address, DisplayName as
					// the shown text, and ToolTipText as the screen tip.
					hyperlink.Address = documentLink.Address;
					hyperlink.TextToDisplay = documentLink.DisplayName;
					hyperlink.ScreenTip = documentLink.ToolTipText;

					scope.RecordInformation($@"hyper-link properties UPDATED!");
				}
			}
		}

		/// <summary>
		/// Runs after Close when the setting CloseApplicationWithLastDocument is on. It waits
		/// ApplicationQuitDelay milliseconds and then quits only if the application has no
		/// presentations left. Example: if two presentations were open and this one closed, the
		/// count after the delay is 1 and nothing happens.
		/// </summary>
		private async void TryToQuitApplication(Microsoft.Office.Interop.PowerPoint.Application application)
		{
			using (var scope = DmsRecorder.RecordScope(
													   Reasons.Usage
													   , DocumentAdaptersModule.PowerPointTryToQuitApplication
													   , $@"close with LAST doc = {SettingsService.OiSettings.InfrastructureSettings.CloseApplicationWithLastDocument}"
													   , null
													   , this
													   ))
			{
				if (SettingsService.OiSettings.InfrastructureSettings.CloseApplicationWithLastDocument)
				{
					scope.RecordInformation($@"WAITING {SettingsService.OiSettings.InfrastructureSettings.ApplicationQuitDelay} ms ...");
					// The count is read only after this delay, so a presentation opened during the
					// wait keeps the application running.
					await Task.Delay(SettingsService.OiSettings.InfrastructureSettings.ApplicationQuitDelay);

					Presentations presentations = null;

					try
					{
						presentations = application.Presentations;
						if (presentations.Count == 0)
						{
							scope.RecordInformation($@"NO MORE presentations! -> now quitting...");
							// Quit is followed by Alt+F4 in SendKeys notation, sent only while
							// PowerPoint's main window still has focus; SendWait blocks until the
							// keystrokes are processed.
							var applicationWindow = new IntPtr(application.HWND);
							application.Quit();
							if (GetForegroundWindow() == applicationWindow)
								SendKeys.SendWait(@"%{F4}");
						}
					}
					catch (Exception ex) when (ex.IsSystemException() == false)
					{
						DmsRecorder.RecordError(Reasons.Usage, DocumentAdaptersModule.PowerPointTryToQuitApplication, null, ex);
					}
					finally
					{
						Nar(presentations);
					}
				}
			}
		}

		[DllImport(@"user32.dll")]
		private static extern IntPtr GetForegroundWindow();

		/// <summary>
		/// Native save delegate handed to GuardSaveAction by Save.
		/// </summary>
		private void NativeSave()
		{
			PowerPointDocument.Save();
		}

		/// <summary>
		/// Native save-as delegate for GuardSaveAsAction. The macro flag chooses the macro-enabled
		/// Open XML format; otherwise the default format is used. The third argument is
		/// msoTriStateMixed in both branches.
		/// </summary>
		private void NativeSaveAs(string saveAsFullFileName, bool beAwareOfMacros)
		{
			if (beAwareOfMacros)
			{
				PowerPointDocument.SaveAs(saveAsFullFileName, PpSaveAsFileType.ppSaveAsOpenXMLPresentationMacroEnabled, MsoTriState.msoTriStateMixed);
			}
			else
			{
				PowerPointDocument.SaveAs(saveAsFullFileName, PpSaveAsFileType.ppSaveAsDefault, MsoTriState.msoTriStateMixed);
			}
		}

		#region BuildInDocumentPropertes

		/// <summary>
		/// Reads a built-in property by name through late binding and returns its value as a
		/// string. A missing collection, a missing property or a null value all lead to the
		/// TypeConverter step. A COMException yields an empty string, while other exceptions
		/// propagate to the caller.
		/// </summary>
		private string GetBuiltInDocumentProperty(string builtInProperty)
		{
			var propertyValue = string.Empty;

			// An empty name returns an empty string at once, without opening a recorder scope.
			if (string.IsNullOrEmpty(builtInProperty))
				return string.Empty;

			using (var scope = DmsRecorder.RecordScope(
													   Reasons.Usage
													   , DocumentAdaptersModule.PowerpointGetBuiltInDocumentProperty
													   , builtInProperty
													   , null
													   , this
													   ))
			{
				dynamic builtInDocumentProperties = null;
				dynamic prop = null;

				try
				{
					builtInDocumentProperties = PowerPointDocument.BuiltInDocumentProperties;
					scope.RecordInformation($@"built-in doc-props = {(builtInDocumentProperties != null ? @"Ok" : @"<null>")}");

					// The null-conditional chain lets a missing collection or property arrive as a
					// null value instead of throwing.
					prop = builtInDocumentProperties?[builtInProperty];
					scope.RecordInformation($@"built-in doc-prop = {(prop != null ? @"Ok" : @"<null>")}");

					var value = prop?.Value;
					scope.RecordInformation($@"doc-prop-value = {(value != null ? @"Ok" : @"<null>")}");

					if (value != null)
					{
						propertyValue = value.ToString();
					}

					scope.RecordInformation($@"propertyValue (string) = {propertyValue ?? @"<null>"}");

					// Runs both when ToString gave an empty string and when value was null, so the
					// result then comes from TypeConverter.ConvertTo.
					if (string.IsNullOrEmpty(propertyValue))
					{
						// out of docs: For enum-types the conversion is mandatory!
						propertyValue = TypeConverter.ConvertTo(value, typeof(string));
						scope.RecordInformation($@"propertyValue (conversion) = {propertyValue ?? @"<null>"}");
					}
				}
				catch (COMException ex)
				{
					// Any COM failure while reading the property becomes an empty string.
					propertyValue = string.Empty;
					scope.SetScopeReturnValue($@"property = {builtInProperty} | property-value = string.Empty, because exception: {ex.Message}");
				}
				finally
				{
					// The property is passed to Nar before its collection, the reverse of the
					// order in which they were obtained.
					Nar(prop);
					Nar(builtInDocumentProperties);
				}

				scope.SetScopeReturnValue($@"property = {builtInProperty} | property-value = {propertyValue}");
			}

			return propertyValue;
		}

		private string GetFulltextDocumentProperty(object arg)
		{
			return null;
		}

		/// <summary>
		/// Returns the whole date-time value as formatted by the value's own ToString. Non-system
		/// exceptions are recorded and give an empty string; system exceptions are rethrown.
		/// </summary>
		private string GetDateTimePartOfDateTimeProperty(object builtInProperty)
		{
			string result = string.Empty;

			// A null name throws, but the table always passes one of its fixed, non-empty names.
			if (builtInProperty == null)
			{
				throw new ArgumentNullException(nameof(builtInProperty), @"NO builtInProperty-Value given!");
			}

			using (var scope = DmsRecorder.RecordScope(
													   Reasons.Usage
													   , DocumentAdaptersModule.PowerpointGetDateTimePartOfDateTimeProperty
													   , builtInProperty.ToString()
													   , null
													   , this
													   ))
			{
				dynamic builtInDocumentProperties = null;
				dynamic prop = null;

				try
				{
					// Each call opens the built-in collection anew rather than sharing one across
					// the date getters.
					builtInDocumentProperties = PowerPointDocument.BuiltInDocumentProperties;
					scope.RecordInformation($@"built-in doc-props = {(builtInDocumentProperties != null ? @"Ok" : @"<null>")}");

					prop = builtInDocumentProperties?[builtInProperty];
					scope.RecordInformation($@"built-in doc-prop = {(prop != null ? @"Ok" : @"<null>")}");

					var value = prop?.Value;
					scope.RecordInformation($@"doc-prop-value = {(value != null ? @"Ok" : @"<null>")}");

					if (value != null)
					{
						result = value.ToString();
					}

					scope.RecordInformation($@"propertyValue (string) = {result ?? @"<null>"}");
				}
				catch (Exception ex)
				{
					if (ex.IsSystemException())
						throw;

					DmsRecorder.RecordError(Reasons.Usage, DocumentAdaptersModule.PowerpointGetDateTimePartOfDateTimeProperty, null, ex);
					result = string.Empty;
				}
				finally
				{
					Nar(prop);
					Nar(builtInDocumentProperties);
				}

				scope.SetScopeReturnValue($@"property = {builtInProperty} | property-value = {result}");
			}

			return result;
		}

		/// <summary>
		/// Same read as GetDateTimePartOfDateTimeProperty, after which the non-empty string is
		/// passed to GetDateTimePart with index 0. An empty value stays empty, and a non-system
		/// failure is recorded and returns empty.
		/// </summary>
		private string GetDatePartOfDateTimeProperty(object builtInProperty)
		{
			var propertyValue = string.Empty;

			if (builtInProperty == null)
			{
				throw new ArgumentNullException(nameof(builtInProperty), @"NO builtInProperty-Value given!");
			}

			using (var scope = DmsRecorder.RecordScope(
													   Reasons.Usage
													   , DocumentAdaptersModule.PowerpointGetDatePartOfDateTimeProperty
													   , builtInProperty.ToString()
													   , null
													   , this
													   ))
			{
				dynamic builtInDocumentProperties = null;
				dynamic prop = null;

				try
				{
					builtInDocumentProperties = PowerPointDocument.BuiltInDocumentProperties;
					scope.RecordInformation($@"built-in doc-props = {(builtInDocumentProperties != null ? @"Ok" : @"<null>")}");

					prop = builtInDocumentProperties?[builtInProperty];
					scope.RecordInformation($@"built-in doc-prop = {(prop != null ? @"Ok" : @"<null>")}");

					var value = prop?.Value;
					scope.RecordInformation($@"doc-prop-value = {(value != null ? @"Ok" : @"<null>")}");

					if (value != null)
					{
						propertyValue = value.ToString();
					}

					scope.RecordInformation($@"propertyValue (string) = {propertyValue ?? @"<null>"}");

					if (propertyValue == null)
					{
						// out of docs: For enum-types the conversion is mandatory!
						propertyValue = TypeConverter.ConvertTo(value, typeof(string));
						scope.RecordInformation($@"propertyValue (conversion) = {propertyValue ?? @"<null>"}");
					}

					// GetDateTimePart is skipped for an empty string, so a property without a
					// value returns empty rather than a part of it.
					if (string.IsNullOrEmpty(propertyValue) == false)
					{
						propertyValue = GetDateTimePart(scope, propertyValue, 0);
					}
				}
				catch (Exception ex)
				{
					if (ex.IsSystemException())
						throw;

					DmsRecorder.RecordError(Reasons.Usage, DocumentAdaptersModule.PowerpointGetDatePartOfDateTimeProperty, null, ex);
					propertyValue = string.Empty;
				}
				finally
				{
					Nar(prop);
					Nar(builtInDocumentProperties);
				}

				scope.SetScopeReturnValue($@"property = {builtInProperty} | property-value = {propertyValue}");
			}

			return propertyValue;
		}

		/// <summary>
		/// Same as GetDatePartOfDateTimeProperty except that GetDateTimePart receives index 1.
		/// "Creation Time" and "Last Save Time" reach this method with "Creation date" and "Last
		/// save time".
		/// </summary>
		private string GetTimePartOfDateTimeProperty(object builtInProperty)
		{
			var propertyValue = string.Empty;

			if (builtInProperty == null)
			{
				throw new ArgumentNullException(nameof(builtInProperty), @"NO builtInProperty-Value given!");
			}

			using (var scope = DmsRecorder.RecordScope(
													   Reasons.Usage
													   , DocumentAdaptersModule.PowerpointGetTimePartOfDateTimeProperty
													   , builtInProperty.ToString()
													   , null
													   , this
													   ))
			{
				dynamic builtInDocumentProperties = null;
				dynamic prop = null;

				try
				{
					builtInDocumentProperties = PowerPointDocument.BuiltInDocumentProperties;
					scope.RecordInformation($@"built-in doc-props = {(builtInDocumentProperties != null ? @"Ok" : @"<null>")}");

					prop = builtInDocumentProperties?[builtInProperty];
					scope.RecordInformation($@"built-in doc-prop = {(prop != null ? @"Ok" : @"<null>")}");

					var value = prop?.Value;
					scope.RecordInformation($@"doc-prop-value = {(value != null ? @"Ok" : @"<null>")}");

					if (value != null)
					{
						propertyValue = value.ToString();
					}

					scope.RecordInformation($@"propertyValue (string) = {propertyValue ?? @"<null>"}");

					if (propertyValue == null)
					{
						// out of docs: For enum-types the conversion is mandatory!
						propertyValue = TypeConverter.ConvertTo(value, typeof(string));
						scope.RecordInformation($@"propertyValue (conversion) = {propertyValue ?? @"<null>"}");
					}

					if (string.IsNullOrEmpty(propertyValue) == false)
					{
						// Index 1 here and index 0 in the date variant are the only differences
						// between the two part getters.
						propertyValue = GetDateTimePart(scope, propertyValue, 1);
					}
				}
				catch (Exception ex)
				{
					if (ex.IsSystemException())
						throw;

					DmsRecorder.RecordError(Reasons.Usage, DocumentAdaptersModule.PowerpointGetTimePartOfDateTimeProperty, null, ex);
					propertyValue = string.Empty;
				}
				finally
				{
					Nar(prop);
					Nar(builtInDocumentProperties);
				}

				scope.SetScopeReturnValue($@"property = {builtInProperty} | property-value = {propertyValue}");
			}

			return propertyValue;
		}

		#endregion BuildInDocumentPropertes

		#endregion private Methods
	}
}

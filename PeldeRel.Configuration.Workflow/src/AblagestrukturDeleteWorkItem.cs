/*
 * Drives the delete step for one filing-structure item (an ArpBereich, ArpOrdner or ArpRegister)
 * taken from a selected grid row. OnRunStarted opens the view and counts the documents below the
 * item. An empty item is deleted after a confirmation; for a permitted user, the item, the Bereich
 * collection and a summary line are stored in State for the view. SaveChanges later reads that
 * State, asks for confirmation and runs ChangeArpValues on a BackgroundWorker behind a waiting
 * progress, which either moves the documents or deletes the item, and then recounts. The count
 * field carries the document total between these steps, and every path ends in Terminate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Business.ARP;
using PeldeRel.Configuration.Interface.OpCodes;
using PeldeRel.Configuration.Interface.Waiting;
using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.Security;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.WorkItemModel;

using Framework = Torderel.Framework;
namespace PeldeRel.Configuration.Workflow
{
	/// <summary>
	///   Delete initial
	/// </summary>
	public sealed class AblagestrukturDeleteWorkItem : UIWorkItem
	{
		/// <summary>
		/// Created in OnInitialized; the same instance travels in every activate, deactivate and
		/// remove event this work item publishes.
		/// </summary>
		private AblagestrukturDeleteActionContext actionContext;
		private IArpManager arpManager;
		/// <summary>
		/// Injected row whose BindedObject's runtime type name decides which of the three delete
		/// paths runs.
		/// </summary>
		private readonly GridRow selectedGridRow;
		private IMessageManager messageManager;
		/// <summary>
		/// Set by OnRunStarted only when ArpManager is available; while it stays null, SaveChanges
		/// skips all work and just terminates.
		/// </summary>
		private object selectedRowBindedObject;
		private ISmartPart smartPart;
		/// <summary>
		/// Document total from the most recent CheckDocsBeforeDelete call, reused as the number
		/// shown in messages DMS90024 and DMS90027.
		/// </summary>
		private int count;
		/// <summary>
		/// Set by WaitingProgressCanceled; when true, SaveChanges skips the recount after the
		/// background run.
		/// </summary>
		private bool bCaneled;
		/// <summary>
		/// One worker per work item; SaveChanges attaches its DoWork and RunWorkerCompleted
		/// handlers before starting it.
		/// </summary>
		readonly BackgroundWorker worker = new BackgroundWorker();

		public AblagestrukturDeleteWorkItem(
			[Dependency( Name = "DependencyResolutionLocatorKey.AblagestrukturSelectedDeleteRow",
				NotPresentBehavior = NotPresentBehavior.ReturnDefault )] GridRow selectedGridRow)
		{
			this.selectedGridRow = selectedGridRow;
		}

		[EventPublication( "topic://IActionManager/ActivateActionContext" )]
		public event EventHandler<ActionContextEventArgs> ActivateActionContext;

		[EventPublication( "topic://IActionManager/DeactivateActionContext" )]
		public event EventHandler<ActionContextEventArgs> DeactivateActionContext;

		[EventPublication( "topic://IActionManager/RemoveActionContext" )]
		public event EventHandler<ActionContextEventArgs> RemoveActionContext;

		/// <summary>
		/// Fetched from Services on first use and cached, so later reads return the same instance.
		/// </summary>
		private IArpManager ArpManager
		{
			get
			{
				if( arpManager == null )
				{
					arpManager = Services.Get<IArpManager>();
				}
				return arpManager;
			}
		}

		/// <summary>
		/// Resolved lazily and cached in the same way as ArpManager.
		/// </summary>
		private IMessageManager MessageManager
		{
			get
			{
				if( messageManager == null )
				{
					messageManager = Services.Get<IMessageManager>();
				}
				return messageManager;
			}
		}

		#region Overrides

		protected override void OnInitialized()
		{
			using( DmsRecorder.RecordScope( Reasons.Info,
				KonfigToolWorkflowModule.AblagestrukturDeleteWorkItem, "OnInitialized",
				"PeldeRel.Configuration", this ) )
			{
				base.OnInitialized();
				// The context is registered in Items, and later lifecycle events publish this
				// stored instance.
				actionContext = Items.AddNew<AblagestrukturDeleteActionContext>();
			}
		}

		protected override void OnActivated()
		{
			using( DmsRecorder.RecordScope( Reasons.Info,
				KonfigToolWorkflowModule.AblagestrukturDeleteWorkItem, "OnActivated",
				"PeldeRel.Configuration", this ) )
			{
				base.OnActivated();
				// Publishes the context with both flags true so the action manager enables this
				// dialog's actions while the work item is active.
				ActivateActionContext?.Invoke( this, new ActionContextEventArgs( actionContext, true, true ) );
			}
		}

		protected override void OnDeactivated()
		{
			using( DmsRecorder.RecordScope( Reasons.Info,
				KonfigToolWorkflowModule.AblagestrukturDeleteWorkItem, "OnDeactivated",
				"PeldeRel.Configuration", this ) )
			{
				base.OnDeactivated();
				DeactivateActionContext?.Invoke( this, new ActionContextEventArgs( actionContext, true, true ) );
			}
		}

		protected override void OnTerminating( CancelEventArgs args )
		{
			using( DmsRecorder.RecordScope( Reasons.Info,
				KonfigToolWorkflowModule.AblagestrukturDeleteWorkItem, "OnTerminating",
				"PeldeRel.Configuration", this ) )
			{
				base.OnTerminating( args );
				// Lets the action manager drop the context before the work item goes away.
				RemoveActionContext?.Invoke( this, new ActionContextEventArgs( actionContext, true, true ) );
			}
		}

		protected override void OnRunStarted()
		{
			using( DmsRecorder.RecordScope( Reasons.Info,
				KonfigToolWorkflowModule.AblagestrukturDeleteWorkItem, "OnRunStarted",
				"PeldeRel.Configuration", this ) )
			{
				base.OnRunStarted();
				// Each run gets its own SDI workspace under a fresh GUID name; if the result is
				// not an IShellWorkspace, no closing handler is attached and the view is never
				// shown.
				var shellWorkspace =
					Services.Get<IWorkspaceManager>().AddNewWorkspace( Guid.NewGuid().ToString(),
						typeof( ISdiWorkspace ).ToString(), this ) as IShellWorkspace;
				if( shellWorkspace != null )
				{
					( (Form)shellWorkspace.MainWindow.PlatformObject ).Name =
						"AblagestrukturDeleteView";
					// Routes the window closing to Terminate, so closing the form ends the work
					// item.
					shellWorkspace.SmartPartClosing += ShellWorkspaceSmartPartClosing;
				}

				smartPart = Services.Get<ISmartPartManager>().AddNewSmartPart( Guid.NewGuid().ToString(),
					"PeldeRel.Configuration.Presentation.AblagestrukturDeleteView", this );

				// Basis Ablage / DMS im Baum
				if( ArpManager != null )
				{
					// The switch compares the runtime type name as a string; a type named
					// differently matches no case, leaves State unset, and the view is still
					// shown.
					Type selectType = selectedGridRow.BindedObject.GetType();
					selectedRowBindedObject = selectedGridRow.BindedObject;

					switch( selectType.Name )
					{
						case "ArpBereich":
							var arpBereich = selectedGridRow.BindedObject as IArpBereich;
							if( arpBereich != null )
							{
								// A Bereich that still has Ordner first asks DMS90002; Cancel ends
								// the work item before any documents are counted.
								if( arpBereich.Ordner.Count > 0 )
								{
									var showResults = MessageManager.Show<MessageResult>( this, "DMS90002" );

									if( MessageResult.Cancel == showResults )
									{
										Terminate();
										return;
									}
								}

								// Only the Bereich argument is given, so the count covers
								// everything below this Bereich.
								count = ArpManager.CheckDocsBeforeDelete( arpBereich );

								switch( count )
								{
									// No documents: the user is asked once through DeleteMessage,
									// the Bereich is deleted on Yes, and the work item terminates
									// either way without showing the view.
									case 0:
										if( DeleteMessage( arpBereich.NameDms ) )
										{
											ArpManager.DeleteBereich( arpBereich );
											Terminate();
											return;
										}
										else
										{
											Terminate();
											return;
										}

									default:
										var securityPrincipal = Thread.CurrentPrincipal as NukoPrincipal;

										// Because && binds tighter than ||, access is granted when
										// component K0000128 is installed or the current
										// NukoPrincipal has the Administrator or Reviewer role; a
										// non-Nuko principal passes only through the component
										// check.
										if( IsK0000128Installed() ||
										    securityPrincipal != null && securityPrincipal.Identity.UserRole == NukoBuiltInRole.Administrator ||
										    securityPrincipal != null && securityPrincipal.Identity.UserRole == NukoBuiltInRole.Reviewer )
										{
											// These State entries are what the view and
											// SaveChanges read later; the Bereich being deleted is
											// stored under the DeleteBereich key.
											State[ "PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteBereich" ] = arpBereich;
											State[ "PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteBereichColletion" ] =
												ArpManager.GetBereichCollection();

											var listEntries = new List<string>();
											// Singular only for exactly one document; for example
											// a Bereich named Archiv with 3 documents gives
											// "Archiv (3 Dokumente)".
											var entry = count == 1
												? arpBereich.NameDms + " (" + count + " Dokument)"
												: arpBereich.NameDms + " (" + count + " Dokumente)";
											listEntries.Add( entry );
											State[ "PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteListEntries" ] = listEntries;
										}
										else
										{
											// Users without access see DMS90020 and the work item
											// ends, so the move dialog never opens.
											MessageManager.Show( this, "DMS90020" );
											Terminate();
											return;
										}
										break;
								}
							}
							break;

						case "ArpOrdner":
							var arpOrdner = selectedGridRow.BindedObject as IArpOrdner;
							if( arpOrdner != null )
							{
								if( arpOrdner.Register.Count > 0 )
								{
									var showResults = MessageManager.Show<MessageResult>( this, "DMS90003" );

									if( MessageResult.Cancel == showResults )
									{
										Terminate();
										return;
									}
								}

								// Null Bereich and an Ordner: the count is limited to this Ordner.
								count = ArpManager.CheckDocsBeforeDelete( null, arpOrdner );

								switch( count )
								{
									case 0:
										if( DeleteMessage( arpOrdner.Name ) )
										{
											ArpManager.DeleteOrdner( arpOrdner );
											Terminate();
											return;
										}
										else
										{
											Terminate();
											return;
										}

									default:
										var securityPrincipal = Thread.CurrentPrincipal as NukoPrincipal;

										if( IsK0000128Installed() ||
										    securityPrincipal != null && securityPrincipal.Identity.UserRole == NukoBuiltInRole.Administrator ||
										    securityPrincipal != null && securityPrincipal.Identity.UserRole == NukoBuiltInRole.Reviewer )
										{
											State[ "PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteOrdner" ] = arpOrdner;
											State[ "PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteBereichColletion" ] =
												ArpManager.GetBereichCollection();

											var listEntries = new List<string>();
											// The entry shows the parent path, for example "Archiv
											// / Verträge (1 Dokument)".
											var entry = count == 1
												? arpOrdner.Bereich.NameDms + " / " + arpOrdner.Name + " (" + count + " Dokument)"
												: arpOrdner.Bereich.NameDms + " / " + arpOrdner.Name + " (" + count + " Dokumente)";
											listEntries.Add( entry );
											State[ "PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteListEntries" ] = listEntries;
										}
										else
										{
											MessageManager.Show( this, "DMS90021" );
											Terminate();
											return;
										}

										break;
								}
							}
							break;

						case "ArpRegister":
							var arpRegister = selectedGridRow.BindedObject as IArpRegister;
							if( arpRegister != null )
							{
								// Registers have no children to warn about, so they go straight to
								// the document count.
								count = ArpManager.CheckDocsBeforeDelete( null, null, arpRegister );

								switch( count )
								{
									case 0:
										if( DeleteMessage( arpRegister.Name ) )
										{
											ArpManager.DeleteRegister( arpRegister );
											Terminate();
											return;
										}
										else
										{
											Terminate();
											return;
										}

									default:
										var securityPrincipal = Thread.CurrentPrincipal as NukoPrincipal;

										if( IsK0000128Installed() ||
										    securityPrincipal != null && securityPrincipal.Identity.UserRole == NukoBuiltInRole.Administrator ||
										    securityPrincipal != null && securityPrincipal.Identity.UserRole == NukoBuiltInRole.Reviewer )
										{
											State[ "PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteRegister" ] = arpRegister;
											State[ "PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteBereichColletion" ] =
												ArpManager.GetBereichCollection();

											var listEntries = new List<string>();
											// The full three-level path is built from the
											// Register's Ordner and Bereich.
											var entry = count == 1
												? arpRegister.Ordner.Bereich.NameDms + " / " + arpRegister.Ordner.Name + " / "
													+ arpRegister.Name + " (" + count + " Dokument)"
												: arpRegister.Ordner.Bereich.NameDms + " / " + arpRegister.Ordner.Name + " / "
													+ arpRegister.Name + " (" + count + " Dokumente)";
											listEntries.Add( entry );
											State[ "PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteListEntries" ] = listEntries;
										}
										else
										{
											MessageManager.Show( this, "DMS90022" );
											Terminate();
											return;
										}
										break;
								}
							}
							break;
					}
				}

				// Reached only by the paths that did not terminate; shows the view for choosing
				// where the documents go.
				if( shellWorkspace != null && smartPart != null )
				{
					shellWorkspace.Show( smartPart );
				}
			}
		}

		private void ShellWorkspaceSmartPartClosing( object sender, WorkspaceCancelEventArgs e )
		{
			using( DmsRecorder.RecordScope( Reasons.Info,
				KonfigToolWorkflowModule.AblagestrukturDeleteWorkItem, "ShellWorkspaceSmartPartClosing",
				"PeldeRel.Configuration", this ) )
			{
				// Ignores closings of other smart parts and closings after termination, so
				// Terminate is not called a second time.
				if( e.SmartPart != smartPart.PlatformObject || Status == WorkItemStatus.Terminated )
				{
					return;
				}

				Terminate();
			}
		}

		/// <summary>
		///   save the changes
		/// </summary>
		public void SaveChanges()
		{
			using( DmsRecorder.RecordScope( Reasons.Info,
				KonfigToolWorkflowModule.AblagestrukturDeleteWorkItem, "SaveChanges",
				"PeldeRel.Configuration", this ) )
			{
				// Without a row object from OnRunStarted there is nothing to move or delete, so
				// only the final Terminate runs.
				if( selectedRowBindedObject != null )
				{
					// Ordnerstruktur hat sich geändert
					Type selectType = selectedRowBindedObject.GetType();
					// DeleteBereich, DeleteOrdner and DeleteRegister start out holding the item to
					// delete; whatever those keys hold now is read here.
					var oldBereich = State[ "PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteBereich" ] as IArpBereich;
					var oldOrdner = State[ "PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteOrdner" ] as IArpOrdner;
					var oldRegister = State[ "PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteRegister" ] as IArpRegister;
					IArpRegister newRegister = null;

					// newRegister is non-null only when the item being deleted is itself a
					// Register.
					if( selectType.Name == "ArpRegister" )
					{
						newRegister = selectedRowBindedObject as IArpRegister;
					}

					// All three branches show DMS90024 with count; they differ only in the path
					// text: Register path in the first two, Ordner path otherwise.
					if( oldRegister != null && newRegister != null && newRegister.Id != oldRegister.Id )
					{
						var messageResult = MessageManager.Show<MessageResult>( this, "DMS90024",
							count, oldRegister.Ordner.Bereich.NameDms + " - "
							       + oldRegister.Ordner.Name + " - " + oldRegister.Name );

						if( messageResult == MessageResult.Cancel )
						{
							Terminate();
							return;
						}
					}
					else if( oldRegister != null && newRegister == null )
					{
						// Reached when a Register is stored in State but the deleted item is not a
						// Register.
						var messageResult = MessageManager.Show<MessageResult>( this, "DMS90024",
							count, oldRegister.Ordner.Bereich.NameDms + " - "
							       + oldRegister.Ordner.Name + " - " + oldRegister.Name );

						if( messageResult == MessageResult.Cancel )
						{
							Terminate();
							return;
						}
					}
					else
					{
						// With oldOrdner null the null-conditional parts become null, so the path
						// text is just " - ".
						var messageResult = MessageManager.Show<MessageResult>( this, "DMS90024",
							count, oldOrdner?.Bereich.NameDms + " - " + oldOrdner?.Name );

						if( messageResult == MessageResult.Cancel )
						{
							Terminate();
							return;
						}
					}

					// The progress object is disposed when the block ends, after Show returns.
					Exception workError = null;
					using( var waitingProgress = Services.Get<IWaitingManager>().AddNewWaitingProgress( this ) )
					{
						worker.WorkerSupportsCancellation = true;
						switch( selectType.Name )
						{
							case "ArpBereich":
								// Reassigned to the deleted item itself, so both the lambda and
								// the later recount use it rather than the State value.
								oldBereich = selectedRowBindedObject as IArpBereich;
								if( oldBereich != null )
								{
									worker.DoWork += ( sender, e ) =>
									{
										// The same progress object is passed into ChangeArpValues,
										// which reports through its IProgress side.
										ChangeArpValues( oldBereich, null, null, waitingProgress );
									};
								}
								break;
							case "ArpOrdner":
								oldOrdner = selectedRowBindedObject as IArpOrdner;
								if( oldOrdner != null )
								{
									worker.DoWork += ( sender, e ) =>
									{
										ChangeArpValues( oldOrdner.Bereich, oldOrdner, null, waitingProgress );
									};
								}
								break;
							case "ArpRegister":
								oldRegister = selectedRowBindedObject as IArpRegister;
								if( oldRegister != null )
								{
									worker.DoWork += ( sender, e ) =>
									{
										ChangeArpValues( oldRegister.Ordner.Bereich, oldRegister.Ordner, oldRegister,
											waitingProgress );
									};
								}
								break;
						}
						// Closes the progress display once the work finishes, whether it completed
						// or was cancelled.
						worker.RunWorkerCompleted += ( sender, e ) =>
						{
							workError = e.Error;
							waitingProgress.Close();
						};
						// The worker starts only when a progress display exists; Canceled is
						// hooked first so a cancel during the run reaches WaitingProgressCanceled.
						if( waitingProgress != null )
						{
							waitingProgress.Canceled += WaitingProgressCanceled;
							worker.RunWorkerAsync();
							waitingProgress.Show( smartPart as Control );
						}
					}

					if( workError != null )
					{
						ExceptionDispatchInfo.Capture( workError ).Throw();
					}

					// After a completed run, the item is counted again; any remaining documents
					// are reported with DMS90027, for example 2 documents left after a partial
					// move.
					if( !bCaneled )
					{
						switch( selectType.Name )
						{
							case "ArpBereich":
								// Nach dem Aktualisieren prüfen ob die Dokumente vorhanden sind
								if( oldBereich != null )
								{
									// The same argument shape as in OnRunStarted keeps the recount
									// scoped to the deleted item.
									count = ArpManager.CheckDocsBeforeDelete( oldBereich );

									if( count > 0 )
									{
										MessageManager.Show( this, "DMS90027", count );
									}
								}
								break;
							case "ArpOrdner":
								if( oldOrdner != null )
								{
									count = ArpManager.CheckDocsBeforeDelete( null, oldOrdner );

									if( count > 0 )
									{
										MessageManager.Show( this, "DMS90027", count );
									}
								}
								break;
							case "ArpRegister":
								if( oldRegister != null )
								{
									count = ArpManager.CheckDocsBeforeDelete( null, null, oldRegister );

									if( count > 0 )
									{
										MessageManager.Show( this, "DMS90027", count );
									}
								}
								break;
						}
					}
				}
				Terminate();
			}
		}

		/// <summary>
		/// Handles a cancel request from the progress display by asking DMS90023 whether to stop.
		/// </summary>
		private void WaitingProgressCanceled( object sender, EventArgs e )
		{
			using( DmsRecorder.RecordScope( Reasons.Info,
				KonfigToolWorkflowModule.AblagestrukturDeleteWorkItem, "WaitingProgressCanceled",
				"PeldeRel.Configuration", this ) )
			{
				var confirmResult = MessageManager.Show<MessageResult>( this, "DMS90023" );

				// Only an explicit No with an IWaitingProgress sender resumes: the cancel flag is
				// cleared and the question is marked answered so the progress can continue.
				if( ( confirmResult == MessageResult.No ) && ( sender is IWaitingProgress ) )
				{
					// Vorgang nicht abbrechen
					bCaneled = false;
					( (IWaitingProgress)sender ).IsCanceled = false;
					( (IWaitingProgress)sender ).IsQuestionAnswered = true;
				}
				else
				{
					// Any other answer, including Cancel, counts as stopping; SaveChanges then
					// skips its recount.
					bCaneled = true;
					if( sender is IWaitingProgress )
					{
						( (IWaitingProgress)sender ).IsQuestionAnswered = true;
					}
					// Only requests cancellation; the running DoWork handler decides whether to
					// stop.
					worker.CancelAsync();
				}
			}
		}

		/// <summary>
		/// Runs on the worker thread. It either moves the documents to the target stored in State
		/// or deletes the item outright, depending on a string flag.
		/// </summary>
		private void ChangeArpValues( IArpBereich oldBereich, IArpOrdner oldOrdner, IArpRegister oldRegister,
			IProgress progress )
		{
			using( DmsRecorder.RecordScope( Reasons.Info,
				KonfigToolWorkflowModule.AblagestrukturDeleteWorkItem, "ChangeArpValues",
				"PeldeRel.Configuration", this ) )
			{
				// The flag is compared against the exact string "true"; null or any other text
				// leads to plain deletion.
				var moveDocsToOtherStruct = State[ "PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteMoveDocsToOtherStruct" ] as string;
				// Neue ausgewährte Zeile
				var newRegister = State[ "PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteRegister" ] as IArpRegister;
				var newOrdner = State[ "PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteOrdner" ] as IArpOrdner;

				if( moveDocsToOtherStruct == "true" )
				{
					// The deepest non-null old level decides the call shape: Bereich only, Bereich
					// and Ordner, or all three levels.
					if( oldOrdner == null )
					{
						ArpManager.ChangeArpValuesForDocument( oldBereich, null, null, newRegister, newOrdner, progress );
					}
					else if( oldRegister == null )
					{
						ArpManager.ChangeArpValuesForDocument( oldBereich, oldOrdner, null, newRegister, newOrdner, progress );
					}
					else if( newRegister != null && newRegister.Id != oldRegister.Id )
					{
						ArpManager.ChangeArpValuesForDocument( oldBereich, oldOrdner, oldRegister, newRegister, newOrdner, progress );
					}
					else
					{
						// Same Register Id or no Register target: null is passed as the new
						// Register, and only the Ordner target remains.
						ArpManager.ChangeArpValuesForDocument( oldBereich, oldOrdner, oldRegister, null, newOrdner, progress );
					}
				}
				else
				{
					// Without the move flag, the most specific given level is deleted, checked
					// Register first, then Ordner, then Bereich.
					if( oldRegister != null )
					{
						ArpManager.DeleteRegister( oldRegister );
					}
					else if( oldOrdner != null )
					{
						ArpManager.DeleteOrdner( oldOrdner );
					}
					else if( oldBereich != null )
					{
						ArpManager.DeleteBereich( oldBereich );
					}
				}
			}
		}

		/// <summary>
		///   Close the dialog form
		/// </summary>
		public void CloseForm()
		{
			using( DmsRecorder.RecordScope( Reasons.Info,
				KonfigToolWorkflowModule.AblagestrukturDeleteWorkItem, "CloseForm",
				"PeldeRel.Configuration", this ) )
			{
				Terminate();
			}
		}

		/// <summary>
		/// Part of the access rule in OnRunStarted; asks the environment manager whether component
		/// K0000128 installed successfully.
		/// </summary>
		public bool IsK0000128Installed()
		{
			using( DmsRecorder.RecordScope( Reasons.Info,
				KonfigToolWorkflowModule.AblagestrukturDeleteWorkItem, "IsK0000128Installed",
				"PeldeRel.Configuration", this ) )
			{
				var environmentManager = Services.Get<Framework.Environment.IEnvironmentManager>();
				var component = environmentManager.GetComponent( "K0000128" );

				return component != null && component.IsSuccessfullyInstalled();
			}
		}

		/// <summary>
		/// Confirms a direct delete: the value is passed to DMS90001, and only a Yes answer returns
		/// true.
		/// </summary>
		private bool DeleteMessage( string value )
		{
			using( DmsRecorder.RecordScope( Reasons.Info,
				KonfigToolWorkflowModule.AblagestrukturDeleteWorkItem, "DeleteMessage",
				"PeldeRel.Configuration", this ) )
			{
				// A null name returns false without asking, so callers then terminate without
				// deleting.
				if( value != null )
				{
					var showResults = MessageManager.Show<MessageResult>( this, "DMS90001", value );

					if( MessageResult.Yes == showResults )
					{
						return true;
					}
					return false;
				}
				return false;
			}
		}
		#endregion
	}
}

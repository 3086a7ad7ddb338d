/*
 * Shows a borderless, always-on-white progress window for a long-running action, driven by an
 * OiContinousProgressBar that calls the Set*State and UpdateProgressText methods. The constructor
 * finds the Office main window for the given thread, and OnLoad makes the form a child of that
 * window, hands the thread's WinForms synchronization context back to the controller, places the
 * icon and centres the form. The status icon swaps between working, success, failure and cancel
 * images. Every override wraps its work so that a thread abort is reset and non-system exceptions
 * are swallowed or recorded instead of leaving the message loop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using System.Threading;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;

//-----------------------------------------------------------------

using Torderel.PeldeRel.OI.UseCases.Presentation.Dialogs;
using Torderel.PeldeRel.OI.UseCases.Presentation.Services;
using Torderel.PeldeRel.OI.UseCases.Presentation.Properties;

using Torderel.Framework.Interop.WinApi.WindowsMgt;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using OpCodes = Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes;



namespace Torderel.PeldeRel.OI.UseCases.Presentation.ProgressReporting
{
	/// <summary>
	/// Zeigt eine langlaufende Aktion an und wird von der Klasse "OiContinousProgressBar" gesteuert.
	/// </summary>
	internal sealed class OiContinousProgressForm : Form
	{
		//=================================================================
		// PUBLIC Interface:

		#region Fenster "anzeigen"

		/// <summary>
		/// Erzeugt eine neue Instanz der Klasse.
		/// </summary>
		///
		/// <param name="progressBarParent">
		/// Instanz der Fortschrittanzeige.
		/// </param>
		///
		/// <param name="initialText">
		/// Initiale Darstellung im Fenster.
		/// </param>
		///
		/// <param name="threadId">
		/// ".NET-Thread" der Applikation,
		/// für die der Fortschrittsbalken angezeigt werden soll.
		/// </param>
		///
		internal OiContinousProgressForm(OiContinousProgressBar progressBarParent, string initialText, UInt32 threadId)
		{
			// If no main window is found, WindowParent keeps its default IntPtr.Zero, which later
			// makes CenterToParent fall back to a topmost, screen-centred window.
			IntPtr parentWindow = OfficeApplicationDialogParent.GetProcessMainWindowForThread(threadId);
			if (parentWindow != IntPtr.Zero)
			{
				this.WindowParent = parentWindow;
			}

			this.ProgressBarParent = progressBarParent;

			this.InitializeComponent();
			// Must run after InitializeComponent, because it overrides designer values such as the
			// background colour (243,242,239 becomes white) and the border style.
			this.SetBasicProgressbarLayout();

			this._labelText.Text = initialText;

		}

		#endregion


		#region Fortschritt "updaten"

		internal void UpdateProgressText(string text)
		{
			this._labelText.Text = text;

			// Each text update also brings the progress window to the foreground so it does not
			// vanish behind the Office window.
			Windowing.SetForegroundWindow(this.Handle);

		}

		#endregion


		#region Auswerten der "verpackten" Rückgabe

		internal void SetSuccessStatus()
		{
			try
			{
				this._pictureBoxClock.Image = Resources.OkMiddle;
			}
			catch (ThreadAbortException)
			{
				// ResetAbort cancels the pending abort; without it the ThreadAbortException would
				// be raised again at the end of the catch block and end the thread.
				Thread.ResetAbort();
			}
			catch (Exception ex)
			{
				// Other exceptions are dropped silently unless the helper classifies them as
				// system exceptions, so a failed icon change never stops the operation.
				if (DmsExceptionHelper.IsSystemException(ex))
				{
					throw;
				}
			}

		}

		internal void SetFailureState()
		{
			try
			{
				this._pictureBoxClock.Image = Resources.ErrorMiddle;
			}
			catch (ThreadAbortException)
			{
				Thread.ResetAbort();
			}
			catch (Exception ex)
			{
				if (DmsExceptionHelper.IsSystemException(ex))
				{
					throw;
				}
			}
		}

		internal void SetCancelState()
		{
			try
			{
				this._pictureBoxClock.Image = Resources.HandStopMiddle;
			}
			catch (ThreadAbortException)
			{
				Thread.ResetAbort();
			}
			catch (Exception ex)
			{
				if (DmsExceptionHelper.IsSystemException(ex))
				{
					throw;
				}
			}
		}

		internal void SetWorkingState()
		{
			try
			{
				this._pictureBoxClock.Image = Resources.Uhr_Datei_Gross;
			}
			catch (ThreadAbortException)
			{
				Thread.ResetAbort();
			}
			catch (Exception ex)
			{
				if (DmsExceptionHelper.IsSystemException(ex))
				{
					throw;
				}
			}
		}

		#endregion


		//=================================================================
		// PROTECTED Interface:

		#region Override - OnLoad 

		protected override void OnLoad(EventArgs e)
		{
			try
			{

				// Embeds the form as a child of the Office window. This happens here rather than
				// in the constructor because it needs the form's handle.
				Windowing.SetParent(this.Handle, this.WindowParent);

				// The context is captured on the thread that loads the form. The "as" cast yields
				// null if that thread's current context is not a
				// WindowsFormsSynchronizationContext.
				this.ProgressBarParent.ProgressBarContext = SynchronizationContext.Current as WindowsFormsSynchronizationContext;


				// The icon is positioned from ClientSize before centring. Centring only moves the
				// form, so the icon placement stays valid.
				this.AdjustPictureBox();


				this.CenterToParent(this.WindowParent);
				base.OnLoad(e);
			}
			catch (ThreadAbortException)
			{
				Thread.ResetAbort();
			}
			catch (Exception ex)
			{
				if (DmsExceptionHelper.IsSystemException(ex))
				{
					throw;
				}
			}

		}

		#endregion


		#region Override - OnPaint

		protected override void OnPaint(PaintEventArgs e)
		{
			Pen pen = null;

			try
			{
				pen = new Pen(UiGlobals.StyleGuideColor.PrimaryFocusColor, 2.0f);

				// With a 2-pixel pen, the rectangle inset by 1 pixel and shrunk by 3 keeps the
				// whole frame inside the window. This gives the borderless form a visible edge in
				// the focus colour.
				e.Graphics.DrawRectangle(pen, 1, 1, this.Width - 3, this.Height - 3);
				
			}
			catch (ThreadAbortException)
			{
				Thread.ResetAbort();
				DmsRecorder.RecordInformation(Reasons.DebugFormatted, OpCodes.UseCasePresentationModule.OnPaint, null, "Abort RESET");
			}
			catch (Exception ex)
			{
				if (DmsExceptionHelper.IsSystemException(ex))
				{
					throw;
				}

				DmsRecorder.RecordError(Reasons.DebugFormatted, OpCodes.UseCasePresentationModule.OnPaint, null, ex);
			}
			finally
			{
				if (pen != null)
				{
					pen.Dispose();
				}
			}

			// The base paint runs after the frame is drawn and also runs when drawing failed, so
			// Paint subscribers are always called.
			base.OnPaint(e);
		}

		#endregion


		#region Override - OnClosed

		protected override void OnClosed(EventArgs e)
		{

			try
			{
				// The image is disposed before its box, and both fields are set to null, so a
				// second close finds nothing left to dispose.
				if (this._pictureBoxClock != null)
				{
					if (this._pictureBoxClock.Image != null)
					{
						this._pictureBoxClock.Image.Dispose();
						this._pictureBoxClock.Image = null;
					}

					this._pictureBoxClock.Dispose();
					this._pictureBoxClock = null;
				}

				base.OnClosed(e);
			}
			catch (ThreadAbortException)
			{
				Thread.ResetAbort();
			}
			catch (Exception ex)
			{
				if (DmsExceptionHelper.IsSystemException(ex))
				{
					throw;
				}
			}

		}

		#endregion



		protected override void WndProc(ref Message m)
		{
			try
			{
				// Exceptions from any message handler are caught here, so they are logged instead
				// of reaching the message loop. System exceptions are the only ones passed on.
				base.WndProc(ref m);
				
			}
			catch (ThreadAbortException)
			{
				Thread.ResetAbort();
				DmsRecorder.RecordInformation(Reasons.DebugFormatted, 
					OpCodes.UseCasePresentationModule.WndProc, 
					"ThreadAbortException CAUGHT and RESET!");
			}
			catch (Exception ex)
			{
				if (DmsExceptionHelper.IsSystemException(ex))
				{
					throw;
				}
				
				DmsRecorder.RecordError(Reasons.DebugFormatted, OpCodes.UseCasePresentationModule.WndProc, null, ex);
			}
		}



		//=================================================================
		// PRIVATE Interface:

		/// <summary>
		/// "Fenster" der Office-Applikation
		/// </summary>
		private IntPtr WindowParent { get; }

		/// <summary>
		/// The controlling progress bar; OnLoad writes the UI synchronization context back into it.
		/// </summary>
		private OiContinousProgressBar ProgressBarParent { get; }



		private void SetBasicProgressbarLayout()
		{
			this.StartPosition = FormStartPosition.CenterParent;

			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ControlBox = false;
			this.FormBorderStyle = FormBorderStyle.None;

			this.BackColor = Color.White;

		}



		#region Fenster positionieren

		/// <summary>Zentriert das Fenster auf das Parent</summary>
		private void CenterToParent(IntPtr parentWindow)
		{

			// The scope records whether a parent handle was available ("OK" or "<null>") together
			// with the positioning steps logged below.
			using (var scope = DmsRecorder.RecordScope(Reasons.DebugFormatted,
				 OpCodes.UseCasePresentationModule.CenterToParent,
				 (parentWindow != IntPtr.Zero) ? "OK" : "<null>",
				 null, this))
			{
				try
				{
					if (parentWindow != IntPtr.Zero)
					{
						// Rectangle aller Parameter, die "übergeben" werden sollen, generieren
						Rect oRect = new Rect();
						
 						// GetWindowRect returns the parent's rectangle in screen coordinates. On
 						// failure the form keeps its current position and only the Win32 error
 						// code is recorded.
 						if (NativeMethods.GetWindowRect(parentWindow, ref oRect))
						{
							scope.RecordInformation("GetWindowRect SUCCEEDED ({0} | {1} | " + "{2} | {3})",
													oRect.Left, oRect.Top,
													oRect.Right, oRect.Bottom);

							// Breite des MasterWindow
							int positionX = (oRect.Right - oRect.Left) / 2;

							// die MasterWindow Breite anteilig vom linken Rand subtrahieren
							positionX = positionX - (this.Width / 2);

							// Hoehe des MasterWindow
							int positionY = (oRect.Bottom - oRect.Top) / 2;

							// die MasterWindow Hoehe anteilig vom oberen Rand subtrahieren
							positionY = positionY - (this.Height / 2);

							// Example: parent rect (100, 50, 1300, 850) and a 400x150 form give
							// positionX = 1200/2 - 200 = 400 and positionY = 800/2 - 75 = 325.
							scope.RecordInformation("Resulting: left = {0} | top = {1}", positionX, positionY);
							
							// zentriert infoWindow im Master Window 
							this.Left = positionX;
							// Continuing the example, Left = 400 and Top = 325. Neither edge is
							// offset by the parent's position.
							this.Top = positionY;

							scope.RecordInformation("Client: left = {0} | top = {1}", this.Left, this.Top);						
						}
						else
						{
							scope.RecordInformation("GetWindowRect FAILED ({0:x8})", Windowing.GetLastError());
						}
					}
					else
					{
						// Without a parent window the form cannot be embedded, so it is kept above
						// other windows and centred on the screen instead.
						this.TopMost = true;
						this.CenterToScreen();
					}
					
				}
				catch (ThreadAbortException)
				{
					Thread.ResetAbort();
					DmsRecorder.RecordInformation(Reasons.DebugFormatted, OpCodes.UseCasePresentationModule.CenterToParent, null, "Abort RESET");
				}
				catch (Exception ex)
				{
					if (DmsExceptionHelper.IsSystemException(ex))
					{
						throw;
					}
					
					DmsRecorder.RecordError(Reasons.DebugFormatted, OpCodes.UseCasePresentationModule.CenterToParent, null, ex);
				}
			}
		}

		#endregion



		private void AdjustPictureBox()
		{
			try
			{
				// Example: with the 400x150 client area and a 39-pixel-high image, Left = 200 - 20
				// = 180 and Top = 150 - 39 - 30 = 81, so the icon sits near the bottom centre
				// below the text.
				this._pictureBoxClock.Left = (this.ClientSize.Width / 2) - 20;
				this._pictureBoxClock.Top = this.ClientSize.Height - this._pictureBoxClock.Height - 30;
			}
			catch (Exception ex)
			{
				if (DmsExceptionHelper.IsSystemException(ex))
				{
					throw;
				}
			}
		}




		#region Windows Form-Designer generated code

		/// <summary>
		/// The label and picture box are created in InitializeComponent. _pictureBoxClock becomes
		/// null after OnClosed.
		/// </summary>
		private Label _labelText;
		private PictureBox _pictureBoxClock;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(OiContinousProgressForm));

			_labelText = new Label();
			this._pictureBoxClock = new PictureBox();

			((ISupportInitialize)(_pictureBoxClock)).BeginInit();
			this.SuspendLayout();


			// Assemble _labelText
			_labelText.Font = new Font("Segoe UI", 11F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			_labelText.Location = new Point(10, 10);
			_labelText.Name = "_labelText";
			_labelText.Size = new Size(380, 75);
			_labelText.TabIndex = 0;
			_labelText.TextAlign = ContentAlignment.MiddleCenter;
			_labelText.UseWaitCursor = true;

			// 
			// _pictureBoxClock
			// 
			this._pictureBoxClock.Image = Resources.Uhr_Datei_Gross;
			this._pictureBoxClock.InitialImage = Resources.Uhr_Datei_Gross;
			this._pictureBoxClock.Location = new Point(180, 80);
			this._pictureBoxClock.Margin = new Padding(0);
			this._pictureBoxClock.Name = "_pictureBoxClock";
			this._pictureBoxClock.Size = new Size(39, 39);
			this._pictureBoxClock.SizeMode = PictureBoxSizeMode.AutoSize;
			this._pictureBoxClock.TabIndex = 1;
			this._pictureBoxClock.TabStop = false;
			this._pictureBoxClock.UseWaitCursor = true;


			// 
			// OiContinousProgressForm
			// 
			this.BackColor = Color.FromArgb(243, 242, 239);
			this.ClientSize = new Size(400, 150);
			this.Controls.Add(this._pictureBoxClock);
			this.Controls.Add(this._labelText);
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.Name = "OiContinousProgressForm";
			this.UseWaitCursor = true;

			((ISupportInitialize)(this._pictureBoxClock)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

	}


}

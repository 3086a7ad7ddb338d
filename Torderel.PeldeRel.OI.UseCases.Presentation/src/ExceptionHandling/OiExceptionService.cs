/*
 * Shows error dialogs for exceptions in two forms, built only from the exception's message, chain
 * of inner exceptions and error numbers. The simple dialog shows one error number, the message and
 * a fixed recommendation. The full dialogs use PrepareFullErrorInformation, which adds one block
 * per inner exception; one overload also appends a yes/no question and maps the answer to
 * OiMessageResult. GetDmsErrorNumber supplies either the exception's own number or a default one.
 * A null exception shows no dialog, and only system exceptions escape the public methods.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions;

using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using OpCodes = Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;


namespace Torderel.PeldeRel.OI.UseCases.Presentation.ExceptionHandling
{
	/// <summary>
	/// Bietet die Möglichkeit eine Fehlerbilaunzeige anzuzeigen
	/// </summary>
	[DmsService(typeof(IOiExceptionService))]
	public sealed class OiExceptionService : IOiExceptionService
	{

		#region IOiExceptionService Member

		/// <summary>
		/// Zeigt eine kompakte Info-Darstellung zum Fehler an.
		/// </summary>
		public void ShowSimpleExceptionDialog(Exception exception)
		{
			try
			{
				if (exception != null)
				{
					StringBuilder message = new StringBuilder();
					// The text layout is number, blank line, message, blank line, recommendation.
					// Inner exceptions are not shown in this compact form.
					message.Append(this.GetDmsErrorNumber(exception));
					message.Append(Environment.NewLine);
					message.Append(Environment.NewLine);
					message.Append(exception.Message);
					message.Append(Environment.NewLine);
					message.Append(Environment.NewLine);
					message.Append(this.GetActionRecommendation(exception));

					MessageBox.Show(message.ToString(), "PELDEREL classic Office Integration", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (Exception ex)
			{
				if (DmsExceptionHelper.IsSystemException(ex))
				{
					throw;
				}
			}
		}


		/// <summary>
		/// Zeigt eine umfassende Info-Darstellung zum Fehler an.
		/// </summary>
		public void ShowFullExceptionDialog(Exception exception)
		{
			try
			{
				if (exception != null)
				{
					using (var scope = DmsRecorder.RecordScope(Reasons.DebugFormatted, 
						OpCodes.UseCasePresentationModule.ShowFullExceptionDialog, 
						exception.GetType().Name, null, this))
					{
					
						// Null was already excluded, so PrepareFullErrorInformation's
						// ArgumentNullException guard is not reached from here.
						var exceptionDetails = this.PrepareFullErrorInformation(exception);
						if (!String.IsNullOrEmpty(exceptionDetails))
						{
							MessageBox.Show(exceptionDetails, "PELDEREL classic Office Integration", MessageBoxButtons.OK, MessageBoxIcon.Error);
	
						}
						else
						{
							scope.RecordInformation("NO error-info created!");
						}
					}
				}
				
			}
			catch (Exception ex)
			{
				if (DmsExceptionHelper.IsSystemException(ex))
				{
					throw;
				}

				DmsRecorder.RecordError(Reasons.DebugFormatted,
					OpCodes.UseCasePresentationModule.ShowFullExceptionDialog, null, exception);
			}
		}


		/// <summary>
		/// Zeigt eine umfassende Info-Darstellung zum Fehler an.
		/// </summary>
		public OiMessageResult ShowFullExceptionDialog(Exception exception, string yesNoQuestion)
		{
			// Cancel is the result whenever no dialog is shown, such as for a null exception or a
			// failure while building or showing it.
			OiMessageResult result = OiMessageResult.Cancel;

			try
			{
				if (exception != null)
				{
					using (var scope = DmsRecorder.RecordScope(Reasons.DebugFormatted, 
						OpCodes.UseCasePresentationModule.ShowFullExceptionDialog, 
						exception.GetType().Name + " | " + yesNoQuestion, null, this))
					{

						var exceptionDetails = this.PrepareFullErrorInformation(exception);

						if (!String.IsNullOrEmpty(exceptionDetails))
						{
							var valueHolder = new StringBuilder(exceptionDetails);
							valueHolder.Append("\n\n");
							// A line of 70 dashes separates the error details from the question,
							// which follows on its own line.
							valueHolder.Append("-".PadRight(70, '-'));
							valueHolder.Append(String.Format("\n{0}", yesNoQuestion));
							exceptionDetails = valueHolder.ToString();

							var res = MessageBox.Show(exceptionDetails, "PELDEREL classic Office Integration", MessageBoxButtons.YesNo, MessageBoxIcon.Error);

							// Only Yes and No map to their own results; any other DialogResult
							// becomes Cancel.
							switch (res)
							{
								case DialogResult.Yes:
									result = OiMessageResult.Yes;
									break;

								case DialogResult.No:
									result = OiMessageResult.No;
									break;

								default:
									result = OiMessageResult.Cancel;
									break;
							}
						}
						else
						{
							scope.RecordInformation("NO error-info created!");
						}

						// The returned answer is stored in the recorder scope so the log shows the
						// user's choice.
						scope.SetScopeReturnValue(result);

					}
				}
                                
			}
			catch (Exception ex)
			{
				if (DmsExceptionHelper.IsSystemException(ex))
				{
					throw;
				}

				DmsRecorder.RecordError(Reasons.DebugFormatted, 
					OpCodes.UseCasePresentationModule.ShowFullExceptionDialog, 
					null, exception);
			}
			
			return result;
			
		}


		#endregion


		#region Hilfsmethoden

		/// <summary>
		/// Erstellt eine DMS-Fehlernummer
		/// </summary>
		private string GetDmsErrorNumber(Exception exception)
		{
			string errorNumber = OiUiGlobals.Messages.MakeMessageNumber(OiUiGlobals.Messages.ErrorGeneralExceptionPrefix);
			// The null-conditional access covers both a null input and an exception that is not an
			// OiBaseException; both keep the default number. An OiBaseException with an empty
			// DmsErrorNumber also keeps the default.
			OiBaseException dmsException = exception as OiBaseException;
			if (!String.IsNullOrEmpty(dmsException?.DmsErrorNumber))
			{
				errorNumber = dmsException.DmsErrorNumber;
			}
			return errorNumber;
		}

		/// <summary>
		/// Liefert eine Handlungsempfehlung für den Benutzer
		/// </summary>
		private string GetActionRecommendation(Exception exception)
		{
			// The recommendation is fixed text and does not depend on the exception passed in.
			return "Bitte speichern Sie das aktuelle Dokument, beenden Sie alle laufenden Office-Anwendungen und wiederholen Sie den Vorgang.";
		}

		private string PrepareFullErrorInformation(Exception exception)
		{
			if (exception == null)
			{
				throw new ArgumentNullException(nameof(exception), "NO exception-object!");
			}

			var message = new StringBuilder();

			var number = this.GetDmsErrorNumber(exception);
			if (!String.IsNullOrEmpty(number))
			{
				message.Append(number);
			}

			message.Append("\n\n");
			message.Append(exception.Message);

			// Walks the whole InnerException chain. Example: A wrapping B wrapping C gives A's
			// number and message followed by one dashed "INNER-Exception" block each for B and C,
			// in that order.
			for (var innerException = exception.InnerException; innerException != null; innerException = innerException.InnerException)
			{
				message.Append("\n\n");
				message.Append("-".PadRight(50, '-'));
				message.Append("\n> INNER-Exception:  ");
				// Each inner exception gets its own number lookup, so a plain .NET inner exception
				// shows the default number even when the outer one carries a specific one.
				number = this.GetDmsErrorNumber(innerException);
				if (!String.IsNullOrEmpty(number))
				{
					message.Append(number);
				}
				message.Append("\n\n");
				message.Append(innerException.Message);
			}

			return message.ToString();
		}

		#endregion
	}
}

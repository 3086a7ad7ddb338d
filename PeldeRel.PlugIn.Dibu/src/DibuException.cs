/*
 * Exception for the document archive that can carry a framework message object. The message-object
 * constructor uses that object's formatted text as the exception message. ShowMessage later
 * chooses how to present the exception: through the work item's message manager when possible,
 * otherwise through the framework's exception display.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Messages;
using Torderel.Framework.PresentationModel;

namespace PeldeRel.PlugIn.Dibu
{
	[Serializable]
	public sealed class DibuException : Exception
	{
		#region Constructors

		public DibuException()
		{
		}

		public DibuException(string message)
			: base(message)
		{
		}

		public DibuException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// A null message object gives an empty message rather than failing, and ShowMessage then
		/// falls through to its last branch.
		/// </summary>
		public DibuException( IMessageObject messageObject, Exception innerException )
			: base( messageObject != null ? messageObject.FormattedTextWithReplacedParameters : string.Empty, innerException )
		{
			// This is the only place the message object is set, and ShowMessage reads it to decide
			// which branch it takes.
			this.messageObject = messageObject;
		}

		private DibuException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		#endregion

		#region Serializable

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new ArgumentNullException("info");
			}

			base.GetObjectData(info, context);
		}
		#endregion

		/// <summary>
		/// With no work item, the exception is shown with an empty caption. A message object
		/// without a registered message manager shows this exception itself.
		/// </summary>
		public void ShowMessage(UIWorkItem workItem)
		{
			if (workItem == null)
			{
				ExceptionInfo.ShowException(string.Empty, this);
				return;
			}

			if (messageObject != null)
			{
				var messageManager = workItem.Services.Get<IMessageManager>(false);
				if (messageManager != null)
				{
					messageManager.Show(workItem, messageObject);
					return;
				}

				ExceptionInfo.ShowException(workItem, this);
				return;
			}

			// Without a message object, the inner exception is shown when there is one, since it
			// holds the actual cause.
			ExceptionInfo.ShowException(workItem, InnerException ?? this);
		}

		private readonly IMessageObject messageObject;
	}
}

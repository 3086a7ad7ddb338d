/*
 * Shows an exception to the user in the context of a UI work item by passing it unchanged to the
 * framework's ExceptionInfo.ShowException.
 */
namespace PeldeRel.PlugIn.Dibu.Business
{
	using Torderel.Framework.PresentationModel;
	using Torderel.Framework.PlugInModel;
	using Torderel.Framework.Diagnostics;

	/// <summary>
	/// Service for client user interactions concerning errors.
	/// </summary>
    [Service(typeof(IDibuMessageService))]
    public class DibuMessageService : IDibuMessageService
    {
        /// <inheritdoc/>
        public void ShowException(UIWorkItem workItem, System.Exception ex)
        {
            ExceptionInfo.ShowException(workItem, ex);
        }
    }
}

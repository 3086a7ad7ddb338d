/*
 * Lazily fetches and caches the service that formats the status grid when its layout initializes.
 */
namespace PeldeRel.Configuration.Presentation.Allgemein
{
    public partial class DokumentstatusView
    {
        public PeldeRel.Configuration.Interface.IGridPresentation GridPresentation
        {
            get
            {

                // Looked up in the controller's work item services on first use, so Controller
                // must already be set.
                if (gridPresentation == null)
                {
                    gridPresentation = this.Controller.WorkItem.Services.Get<PeldeRel.Configuration.Interface.IGridPresentation>();
                }
                return gridPresentation;
            }

        }
    }
}

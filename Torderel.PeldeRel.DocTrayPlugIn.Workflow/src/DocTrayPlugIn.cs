/*
 * Plug-in entry point: Connect initializes the archive access controller when one is registered
 * and stores the injected work item in EnvironmentSupport for static access elsewhere; Disconnect
 * does nothing.
 */
using Torderel.PeldeRel.Data.Saperion;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
  public class DocTrayPlugIn : IPlugIn
  {
    [InjectionConstructor]
    public DocTrayPlugIn([Dependency] WorkItem workItem)
    {
      WorkItem = workItem;
    }

    private WorkItem WorkItem { get; set; }

    public void Connect()
    {
      var saperionAccessController = WorkItem.Services.Get<ISaperionAccessController>();
      if (saperionAccessController != null) saperionAccessController.Initialize();
      EnvironmentSupport.WorkItem = WorkItem;
    }

    public void Disconnect()
    {
    }
  }
}

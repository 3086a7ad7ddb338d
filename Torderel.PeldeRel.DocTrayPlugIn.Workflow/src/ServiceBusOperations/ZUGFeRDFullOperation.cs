/*
 * Variant of ZUGFeRDOperation that adds no members, so it differs from its base only by type.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.ServiceBusOperations
{
  public class ZUGFeRDFullOperation : ZUGFeRDOperation
  {
    /// <summary>Initializes a new instance of the <see cref="T:Torderel.PeldeRel.DocTrayPlugIn.Workflow.ServiceBusOperations.ZUGFeRDFullOperation" /> class.</summary>
    public ZUGFeRDFullOperation()
    {
    }
  }
}

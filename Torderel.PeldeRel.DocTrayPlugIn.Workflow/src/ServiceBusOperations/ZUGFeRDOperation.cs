/*
 * Service-bus operation that carries one settable ZUGFeRD input, ZUGFeRDDataInfo, on top of what
 * Operation provides; the default constructor leaves it unset.
 */
using Torderel.Framework.ServiceBus.Crosscut;
using Torderel.ZUGFeRD.Interface.ServiceBus;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.ServiceBusOperations
{
  public class ZUGFeRDOperation : Operation
  {
    /// <summary>Gets or sets the ZUGFeRD Daten für den Vorgang.</summary>
    /// <value>
    /// The ZUGFeRD data information which is used by the operation.
    /// </value>
    public InputInfo ZUGFeRDDataInfo { get; set; }

    /// <summary>Initializes a new instance of the <see cref="T:Torderel.PeldeRel.DocTrayPlugIn.Workflow.ServiceBusOperations.ZUGFeRDOperation" /> class.</summary>
    public ZUGFeRDOperation()
    {
    }
  }
}

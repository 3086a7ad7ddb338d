/*
 * The view of the extender of the chambers' and associations' mask with the dates a document was
 * received and sent, their checks and the read-only mark, arranged as the extender's part of the
 * mask configuration says.
 */
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation.Common;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association.Extender
{
    [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association.Extender.InboundOutboundView")]
    public class InboundOutboundView : ExtenderView
    {
        public InboundOutboundView([ServiceDependency] IMaskConfigurationManager configuration)
            : base(configuration, "InboundOutboundView", "panelInboundOutbound", "ProgramPart.AssociationInboundOutboundCommunicationData")
        {
            Form.AddDate("panelDateOfInboundCommunication", "Posteingang", "DateOfInboundCommunication");
            Form.AddCheck("panelDateOfInboundCommunicationCheck", "Posteingang erfasst", "DateOfInboundCommunicationCheck");
            Form.AddDate("panelDateOfOutboundCommunication", "Postausgang", "DateOfOutboundCommunication");
            Form.AddCheck("panelDateOfOutboundCommunicationCheck", "Postausgang erfasst", "DateOfOutboundCommunicationCheck");
            Form.AddCheck("panelReadOnly", "Schreibgeschützt", "ReadOnlyCheck");
        }
    }
}

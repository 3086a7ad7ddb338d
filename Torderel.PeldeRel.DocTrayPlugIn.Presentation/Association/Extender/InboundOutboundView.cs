/*
 * The view of the extender of the chambers' and associations' mask with the dates a document was
 * received and sent, their checks and the read-only mark, arranged as the extender's part of the
 * mask configuration says.
 */
using System.Windows.Forms;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation.Common;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association.Extender
{
    [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association.Extender.InboundOutboundView")]
    public class InboundOutboundView : UserControl, IExtenderView
    {
        private readonly IMaskConfigurationManager configuration;
        private readonly MaskForm form = new MaskForm { Name = "panelInboundOutbound" };

        public InboundOutboundView([ServiceDependency] IMaskConfigurationManager configuration)
        {
            this.configuration = configuration;
            Name = "InboundOutboundView";
            AutoSize = true;
            form.Dock = DockStyle.None;
            form.AutoSize = true;
            form.AddDate("panelDateOfInboundCommunication", "Posteingang", "DateOfInboundCommunication");
            form.AddCheck("panelDateOfInboundCommunicationCheck", "Posteingang erfasst", "DateOfInboundCommunicationCheck");
            form.AddDate("panelDateOfOutboundCommunication", "Postausgang", "DateOfOutboundCommunication");
            form.AddCheck("panelDateOfOutboundCommunicationCheck", "Postausgang erfasst", "DateOfOutboundCommunicationCheck");
            form.AddCheck("panelReadOnly", "Schreibgeschützt", "ReadOnlyCheck");
            Controls.Add(form);
        }

        public void Bind(object extender)
        {
            form.Bind(extender);
            var maskExtender = extender as IIndexMaskPresentationExtender;
            if (maskExtender != null)
                form.ApplyConfiguration(configuration.GetConfiguration(maskExtender.Key, maskExtender.MaskConfigurationKey));
        }
    }
}

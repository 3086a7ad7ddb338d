/*
 * The base of the views of the masks' extenders: the extender's fields in one mask form
 * (named as the root of the extender's mask configuration), bound to the extender and arranged as
 * the extender's part of the mask configuration (its mask part, with the extender's configuration
 * key) says. The form lets go of the extender when the view goes.
 */
using System.Windows.Forms;
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Common
{
    public abstract class ExtenderView : UserControl, IExtenderView
    {
        private readonly IMaskConfigurationManager configuration;
        private readonly string maskPart;

        protected ExtenderView(IMaskConfigurationManager configuration, string name, string panelName, string maskPart)
        {
            this.configuration = configuration;
            this.maskPart = maskPart;
            Name = name;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Form = new MaskForm { Name = panelName, Dock = DockStyle.None, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            Controls.Add(Form);
        }

        protected MaskForm Form { get; }

        public virtual void Bind(object extender)
        {
            Form.Bind(extender);
            var maskExtender = extender as IIndexMaskPresentationExtender;
            if (maskExtender != null)
                Form.ApplyConfiguration(configuration.GetConfiguration(maskPart, maskExtender.MaskConfigurationKey));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Bind(null);
            base.Dispose(disposing);
        }
    }
}

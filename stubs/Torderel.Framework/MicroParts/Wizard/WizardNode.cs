/*
 * Stand-in for the host framework's wizard step (Torderel.Framework.MicroParts.Wizard.WizardNode):
 * its key, caption, view, description and state.
 */
using Torderel.Framework.PresentationModel.SmartParts;

namespace Torderel.Framework.MicroParts.Wizard
{
    public class WizardNode
    {
        public WizardNode(string key, string caption, ISmartPart view, string description, WizardNodeState state)
        {
            Key = key;
            Caption = caption;
            View = view;
            Description = description;
            State = state;
        }

        public string Key { get; }

        public string Caption { get; }

        public ISmartPart View { get; }

        public string Description { get; }

        public WizardNodeState State { get; set; }
    }
}

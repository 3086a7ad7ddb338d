/*
 * Stand-in for the host framework's state of a wizard step in the step list
 * (Torderel.Framework.MicroParts.Wizard.WizardNodeState).
 */
namespace Torderel.Framework.MicroParts.Wizard
{
    public enum WizardNodeState
    {
        Visible,
        Hidden
    }
}

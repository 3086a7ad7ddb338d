/*
 * Stand-in for the host framework's kind of wizard (Torderel.Framework.MicroParts.Wizard
 * .WizardMode).
 */
namespace Torderel.Framework.MicroParts.Wizard
{
    public enum WizardMode
    {
        Default
    }
}

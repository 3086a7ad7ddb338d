/*
 * Stand-in for the host framework's cancellable wizard event (Torderel.Framework.MicroParts.Wizard
 * .WizardCancelSelectionEventArgs): the step the wizard is at; Cancel keeps it there.
 */
using System.ComponentModel;

namespace Torderel.Framework.MicroParts.Wizard
{
    public class WizardCancelSelectionEventArgs : CancelEventArgs
    {
        public WizardCancelSelectionEventArgs(WizardNode currentNode)
        {
            CurrentNode = currentNode;
        }

        public WizardNode CurrentNode { get; }
    }
}

/*
 * Stand-in for the accounting host's event data of a changed receipt selection (Torderel.Irw
 * .BusinessComponents.Common.External.Buchen.Interface.SelectedDocumentChangedEventArgs): the
 * booking data of the newly selected receipt, null when none is selected.
 */
using System;

namespace Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface
{
    public class SelectedDocumentChangedEventArgs : EventArgs
    {
        public SelectedDocumentChangedEventArgs(IDocumentData data)
        {
            Data = data;
        }

        public IDocumentData Data { get; }
    }
}

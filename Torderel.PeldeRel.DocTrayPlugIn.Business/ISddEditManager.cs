/*
 * Opens the master-data system's editor for a new or a changed tax client.
 */
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface ISddEditManager
    {
        void ShowSddEditorCreateClient();

        void ShowSddEditorChangeClient(Guid clientId);

        void DetachEvents();
    }
}

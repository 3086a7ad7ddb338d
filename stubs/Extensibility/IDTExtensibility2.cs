/*
 * Stand-in for the interface an Office host calls on a COM add-in (Extensibility.IDTExtensibility2):
 * connecting with the host's application object, disconnecting, and the notices of changed
 * add-ins, a finished start and a coming shutdown.
 */
using System;

namespace Extensibility
{
    public interface IDTExtensibility2
    {
        void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom);

        void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom);

        void OnAddInsUpdate(ref Array custom);

        void OnStartupComplete(ref Array custom);

        void OnBeginShutdown(ref Array custom);
    }
}

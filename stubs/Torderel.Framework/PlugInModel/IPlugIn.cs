/*
 * Stand-in for the host framework's plug-in entry (Torderel.Framework.PlugInModel.IPlugIn): a class
 * of a plug-in assembly that the host connects when it activates the plug-in.
 */
namespace Torderel.Framework.PlugInModel
{
    public interface IPlugIn
    {
        void Connect();

        void Disconnect();
    }
}

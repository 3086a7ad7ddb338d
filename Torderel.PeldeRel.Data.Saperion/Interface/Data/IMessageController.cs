/*
 * Shows a message of the program's message catalogue (DMS...) to the user.
 */
namespace Torderel.PeldeRel.Interface.Data
{
    public interface IMessageController
    {
        void ShowMessage(string messageKey, params object[] args);
    }
}

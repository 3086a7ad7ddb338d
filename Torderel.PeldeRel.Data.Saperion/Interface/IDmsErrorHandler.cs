/*
 * The error handling of the DMS: reports an error of the program's message catalogue (DMS...)
 * with its arguments to the user.
 */
namespace Torderel.PeldeRel.Interface
{
    public interface IDmsErrorHandler
    {
        void HandleError(string errorCode, params object[] args);
    }
}

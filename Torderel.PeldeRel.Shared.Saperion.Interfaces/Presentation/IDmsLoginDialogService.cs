/*
 * The login dialog of the DMS: shows it and hands out the credentials entered there.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.Presentation
{
    public interface IDmsLoginDialogService
    {
        bool ShowLoginDialog();

        DmsCredentials GetCredentials();
    }
}

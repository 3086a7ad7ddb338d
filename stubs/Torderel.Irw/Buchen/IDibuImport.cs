/*
 * Stand-in for the accounting host's import contract of a receipt plug-in (Torderel.Irw
 * .BusinessComponents.Common.External.Buchen.Interface.IDibuImport), served by the work item
 * registered under "<namespace>.Import.<link short name>": the settings of a client and the
 * import of the receipts an index file names.
 */
namespace Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface
{
    public interface IDibuImport
    {
        void Import(string indexPath, string settings);

        void ShowSettingsDialog();

        string GetSettings(ContextData context);
    }
}

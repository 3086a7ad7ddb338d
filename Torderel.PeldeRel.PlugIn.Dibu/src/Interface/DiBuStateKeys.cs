/*
 * Gives the state key under which a dialog result is stored.
 */
namespace Torderel.PeldeRel.PlugIn.Dibu.Interface
{
    public static class DiBuStateKeys
    {
        public const string DialogResult = "PeldeRel.Globals.DocumentPreview.StateKeys.DialogResult";
    }
}

/*
 * Stand-in for the host framework's help manager (Torderel.Framework.PresentationModel.Help
 * .IHelpManager): the help links under their keys and the help display.
 */
namespace Torderel.Framework.PresentationModel.Help
{
    public interface IHelpManager
    {
        IHelpProvider HelpProvider { get; }

        IHelpLink GetHelpLink(string key);
    }
}

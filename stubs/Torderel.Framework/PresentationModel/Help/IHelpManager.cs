/*
 * Stand-in for the host framework's help manager (Torderel.Framework.PresentationModel.Help
 * .IHelpManager): the help link registered under a key, and the provider that opens a link.
 */
namespace Torderel.Framework.PresentationModel.Help
{
    public interface IHelpManager
    {
        IHelpProvider HelpProvider { get; }

        IHelpLink GetHelpLink(string key);
    }
}

/*
 * Stand-in for the host framework's link into the help (Torderel.Framework.PresentationModel.Help
 * .IHelpLink): the key of a help page.
 */
namespace Torderel.Framework.PresentationModel.Help
{
    public interface IHelpLink
    {
        string Key { get; }
    }
}

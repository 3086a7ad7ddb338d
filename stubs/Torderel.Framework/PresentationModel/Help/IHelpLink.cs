/*
 * Stand-in for the host framework's link into the help (Torderel.Framework.PresentationModel.Help
 * .IHelpLink): the key of a help page and the topic it opens.
 */
namespace Torderel.Framework.PresentationModel.Help
{
    public interface IHelpLink
    {
        string Key { get; }

        string Topic { get; }
    }
}

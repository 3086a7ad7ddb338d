/*
 * Stand-in for a link into the host's help (Torderel.Framework.PresentationModel.Help.IHelpLink):
 * its key and the topic it opens.
 */
namespace Torderel.Framework.PresentationModel.Help
{
    public interface IHelpLink
    {
        string Key { get; }

        string Topic { get; }
    }
}

/*
 * Stand-in for the host framework's help display (Torderel.Framework.PresentationModel.Help
 * .IHelpProvider): it opens the help page of a link.
 */
namespace Torderel.Framework.PresentationModel.Help
{
    public interface IHelpProvider
    {
        void ExecuteHelpLink(HelpObjectInfo helpObjectInfo, IHelpLink helpLink);
    }
}

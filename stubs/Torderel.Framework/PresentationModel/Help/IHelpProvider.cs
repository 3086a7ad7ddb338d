/*
 * Stand-in for the host framework's help provider (Torderel.Framework.PresentationModel.Help
 * .IHelpProvider): opens a help link for the object that asks for help.
 */
namespace Torderel.Framework.PresentationModel.Help
{
    public interface IHelpProvider
    {
        void ExecuteHelpLink(HelpObjectInfo helpObjectInfo, IHelpLink helpLink);
    }
}

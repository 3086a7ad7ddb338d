/*
 * The document tray's automation: whether the tray fills and files documents automatically.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IDocTrayAutomationManager
    {
        bool IsAutomationEnabled { get; }
    }
}

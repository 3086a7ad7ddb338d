/*
 * The view of the navigation tree: it builds the filter tree of a DAP entry for a key once;
 * TreeSource is empty until then.
 */
namespace Torderel.PeldeRel.PlugIn.Arbeitsplatz.Presentation
{
    public interface IFilterContainerNavigator
    {
        string TreeSource { get; }

        void BuildContent(string dapEntry, string key);
    }
}

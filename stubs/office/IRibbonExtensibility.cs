/*
 * Stand-in for Office's ribbon extensibility interface (Microsoft.Office.Core.IRibbonExtensibility):
 * an add-in gives the ribbon XML for a ribbon id.
 */
namespace Microsoft.Office.Core
{
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }
}

/*
 * Stand-in for a control of Office's ribbon (Microsoft.Office.Core.IRibbonControl), as a callback
 * of an add-in gets it: its id from the ribbon XML.
 */
namespace Microsoft.Office.Core
{
    public interface IRibbonControl
    {
        string Id { get; }
    }
}

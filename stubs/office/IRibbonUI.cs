/*
 * Stand-in for Office's ribbon (Microsoft.Office.Core.IRibbonUI): an add-in asks it to query all
 * its controls, or one of them, again.
 */
namespace Microsoft.Office.Core
{
    public interface IRibbonUI
    {
        void Invalidate();

        void InvalidateControl(string ControlID);
    }
}

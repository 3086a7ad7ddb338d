/*
 * Stand-in for Office's three-state flag (Microsoft.Office.Core.MsoTriState): true is -1 as in
 * COM, msoCTrue the C-style 1.
 */
namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0,
        msoCTrue = 1,
        msoTriStateToggle = -3,
        msoTriStateMixed = -2
    }
}

/*
 * Stand-in for the COM add-ins an Office application has registered (Microsoft.Office.Core.COMAddIns):
 * their number and an add-in by its ProgID.
 */
namespace Microsoft.Office.Core
{
    public interface COMAddIns
    {
        int Count { get; }

        COMAddIn this[object Index] { get; }
    }
}

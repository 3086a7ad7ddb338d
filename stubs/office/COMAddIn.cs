/*
 * Stand-in for one COM add-in of an Office application (Microsoft.Office.Core.COMAddIn): its ProgID,
 * whether it is connected and the object it hands out to other add-ins.
 */
namespace Microsoft.Office.Core
{
    public interface COMAddIn
    {
        string ProgId { get; }

        bool Connect { get; set; }

        dynamic Object { get; set; }
    }
}

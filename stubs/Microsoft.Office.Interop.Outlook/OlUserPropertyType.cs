/*
 * Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook.OlUserPropertyType): the
 * types of user property values.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlUserPropertyType
    {
        olText = 1,
        olYesNo = 6
    }
}

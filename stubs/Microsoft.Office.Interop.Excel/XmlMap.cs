/*
 * Stand-in for Excel's object model (Microsoft.Office.Interop.Excel.XmlMap): an XML map, which the
 * add-in's event interface names.
 */
namespace Microsoft.Office.Interop.Excel
{
    public interface XmlMap
    {
    }
}

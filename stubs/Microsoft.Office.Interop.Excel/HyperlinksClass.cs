/*
 * Stand-in for the hyperlinks of an Excel worksheet: adding one at a cell puts its shown text into
 * the cell and changes the workbook.
 */
namespace Microsoft.Office.Interop.Excel
{
    public sealed class HyperlinksClass : ItemList<Hyperlink>, Hyperlinks
    {
        private readonly WorksheetClass sheet;

        internal HyperlinksClass(WorksheetClass sheet)
        {
            this.sheet = sheet;
        }

        public object Add(object Anchor, string Address, object SubAddress = null, object ScreenTip = null, object TextToDisplay = null)
        {
            var hyperlink = new HyperlinkClass
            {
                Anchor = (Range)Anchor,
                Address = Address,
                ScreenTip = ScreenTip as string ?? string.Empty,
                TextToDisplay = TextToDisplay as string ?? Address
            };
            Items.Add(hyperlink);
            ((Range)Anchor).Value2 = hyperlink.TextToDisplay;
            return hyperlink;
        }
    }
}

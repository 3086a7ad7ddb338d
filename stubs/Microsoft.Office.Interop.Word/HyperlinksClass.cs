/*
 * Stand-in for the hyperlinks of a Word document: adding one at the selection puts its shown text
 * into the main story there and changes the document.
 */
namespace Microsoft.Office.Interop.Word
{
    public sealed class HyperlinksClass : ItemList<Hyperlink>, Hyperlinks
    {
        private readonly DocumentClass document;

        internal HyperlinksClass(DocumentClass document)
        {
            this.document = document;
        }

        public Hyperlink Add(object Anchor, object Address = null, object SubAddress = null, object ScreenTip = null, object TextToDisplay = null, object Target = null)
        {
            var hyperlink = new HyperlinkClass
            {
                Address = Address as string ?? string.Empty,
                ScreenTip = ScreenTip as string ?? string.Empty,
                TextToDisplay = TextToDisplay as string ?? Address as string ?? string.Empty
            };
            Items.Add(hyperlink);
            document.Text.Append(hyperlink.TextToDisplay);
            document.Change();
            return hyperlink;
        }
    }
}

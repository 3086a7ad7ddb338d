/*
 * Stand-in for PowerPoint's object model (Microsoft.Office.Interop.PowerPoint.Presentation): one
 * presentation: its names and state, saving and closing, and its built-in and custom document
 * properties.
 */
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public interface Presentation
    {
        string Name { get; }

        string FullName { get; }

        string Path { get; }

        MsoTriState Saved { get; set; }

        MsoTriState ReadOnly { get; }

        bool HasVBProject { get; }

        Application Application { get; }

        dynamic BuiltInDocumentProperties { get; }

        dynamic CustomDocumentProperties { get; }

        void Save();

        void SaveAs(string FileName, PpSaveAsFileType FileFormat = PpSaveAsFileType.ppSaveAsDefault, MsoTriState EmbedTrueTypeFonts = MsoTriState.msoTriStateMixed);

        void Close();
    }
}

/*
 * Stand-in for one attachment of an Outlook mail: a file by value with its name, the name shown
 * and its bytes; saving it writes the bytes.
 */
using System.IO;

namespace Microsoft.Office.Interop.Outlook
{
    public sealed class AttachmentClass : Attachment
    {
        internal AttachmentClass(string fileName, string displayName, byte[] content)
        {
            FileName = fileName;
            DisplayName = displayName;
            Content = content;
        }

        public OlAttachmentType Type => OlAttachmentType.olByValue;

        public string FileName { get; }

        public string DisplayName { get; set; }

        public string PathName => string.Empty;

        public byte[] Content { get; }

        public void SaveAsFile(string Path)
        {
            File.WriteAllBytes(Path, Content);
        }
    }
}

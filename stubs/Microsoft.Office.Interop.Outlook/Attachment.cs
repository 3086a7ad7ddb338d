/*
 * Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook.Attachment): one
 * attachment: its kind, names and saving it as a file.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public interface Attachment
    {
        OlAttachmentType Type { get; }

        string FileName { get; }

        string DisplayName { get; set; }

        string PathName { get; }

        void SaveAsFile(string Path);
    }
}

/*
 * One attachment of an Outlook item: its native object, the names it is shown and stored under,
 * the name it gets when saved, where it was saved, and saving it into a folder.
 */
using System;

namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public interface IOfficeAttachmentAdapter : IDisposable
    {
        object NativeAttachment { get; }

        string DisplayName { get; }

        string FileName { get; }

        string FileNameNew { get; set; }

        string PathName { get; }

        string FullFileName { get; }

        void SaveAsFile(string pathName);
    }
}

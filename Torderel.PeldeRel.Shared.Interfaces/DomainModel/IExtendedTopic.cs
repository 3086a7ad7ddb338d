/*
 * An extended topic (Betreff-Erweiterung) with the filing plan place and post data it stands for, as the data layer reads and writes it.
 */
using System;

namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface IExtendedTopic : IDmsBaseDto
    {
        string Name { get; set; }

        string TopicExtension { get; set; }

        string FormatRule { get; set; }

        bool IsReferenceFile { get; set; }

        bool InboundStatus { get; set; }

        bool OutboundStatus { get; set; }

        DateTime SysTimeStamp { get; set; }

        int SysIndexState { get; set; }

        string SysRowId { get; set; }

        IArea Area { get; set; }

        IFolder Folder { get; set; }

        IRegister Register { get; set; }

        IInboundDocumentType InboundDocumentType { get; set; }

        IOutboundDocumentType OutboundDocumentType { get; set; }

        IAddressorRecipient InboundAddressorRecipient { get; set; }

        IAddressorRecipient OutboundAddressorRecipient { get; set; }
    }
}

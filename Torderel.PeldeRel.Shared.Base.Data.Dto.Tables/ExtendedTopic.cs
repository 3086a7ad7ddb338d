/*
 * The stored form of an extended topic (Betreff-Erweiterung) with the filing plan place and post
 * data it stands for: each mapped property is stored in the column of N_BETREFF_EXT its mark names;
 * the related records are copied into their columns: Area (ARP_BEREICH_ID, ARP_BEREICH_BEZ), Folder
 * (ARP_ORDNER_ID, ARP_ORDNER_BEZ), Register (ARP_REGISTER_ID, ARP_REGISTER_BEZ),
 * InboundDocumentType (PE_DOKUART_NR, PE_DOKUART_BEZ), OutboundDocumentType (PA_DOKUART_NR,
 * PA_DOKUART_BEZ). The names of the inbound addressor and the outbound recipient are stored only.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    [DmsService(typeof(IExtendedTopic))]
    public sealed class ExtendedTopic : DmsBaseDto, IExtendedTopic
    {
        public ExtendedTopic() : base("N_BETREFF_EXT")
        {
            // Initialize stores each related object without marking the topic modified, so a new
            // topic reads non-null related objects while Modified is still false.
            Initialize(nameof(Area), DmsServiceProvider.GetDto<IArea>());
            Initialize(nameof(Folder), DmsServiceProvider.GetDto<IFolder>());
            Initialize(nameof(Register), DmsServiceProvider.GetDto<IRegister>());
            Initialize(nameof(InboundDocumentType), DmsServiceProvider.GetDto<IInboundDocumentType>());
            Initialize(nameof(OutboundDocumentType), DmsServiceProvider.GetDto<IOutboundDocumentType>());
            // Both recipients are filled at creation, so the name setters below only create one
            // after a recipient was later set to null.
            Initialize(nameof(InboundAddressorRecipient), DmsServiceProvider.GetDto<IAddressorRecipient>());
            Initialize(nameof(OutboundAddressorRecipient), DmsServiceProvider.GetDto<IAddressorRecipient>());
        }

        [DmsDataModelMapping("BETREFF_EXT")]
        public string Name { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("WI_BEZ")]
        public string TopicExtension { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("FORMATREGEL")]
        public string FormatRule { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// These flags read false until set; assigning false to a new topic changes nothing.
        /// </summary>
        [DmsDataModelMapping("HANDAKTE_CHECK")]
        public bool IsReferenceFile { get => Get<bool>(); set => Set(value); }

        [DmsDataModelMapping("PE_STATUS")]
        public bool InboundStatus { get => Get<bool>(); set => Set(value); }

        [DmsDataModelMapping("PA_STATUS")]
        public bool OutboundStatus { get => Get<bool>(); set => Set(value); }

        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get => Get<DateTime>(); set => Set(value); }

        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// Replacing the area object marks the topic modified; changing the area's own fields does
        /// not pass through this topic's Set and does not mark it. The same holds for Folder,
        /// Register and the two document types.
        /// </summary>
        [DmsDataModelMappings(new[] { "ARP_BEREICH_ID", "ARP_BEREICH_BEZ" }, new[] { "ARP_BEREICH_ID" })]
        public IArea Area { get => Get<IArea>(); set => Set(value); }

        [DmsDataModelMappings(new[] { "ARP_ORDNER_ID", "ARP_ORDNER_BEZ" }, new[] { "ARP_ORDNER_ID" })]
        public IFolder Folder { get => Get<IFolder>(); set => Set(value); }

        [DmsDataModelMappings(new[] { "ARP_REGISTER_ID", "ARP_REGISTER_BEZ" }, new[] { "ARP_REGISTER_ID" })]
        public IRegister Register { get => Get<IRegister>(); set => Set(value); }

        [DmsDataModelMappings(new[] { "PE_DOKUART_NR", "PE_DOKUART_BEZ" }, new[] { "PE_DOKUART_NR" })]
        public IInboundDocumentType InboundDocumentType { get => Get<IInboundDocumentType>(); set => Set(value); }

        [DmsDataModelMappings(new[] { "PA_DOKUART_NR", "PA_DOKUART_BEZ" }, new[] { "PA_DOKUART_NR" })]
        public IOutboundDocumentType OutboundDocumentType { get => Get<IOutboundDocumentType>(); set => Set(value); }

        [DmsDataModelMapping("PE_ABSENDER_BEZ")]
        public string InboundAddressorRecipientName
        {
            // The name is read from the recipient object, so it is null when no recipient is held;
            // it is not kept in this topic's own value store.
            get { return InboundAddressorRecipient?.Name; }
            // If no recipient is held, one is created and assigned through the property, which
            // marks the topic modified; the name is then written on that recipient.
            set
            {
                (InboundAddressorRecipient ?? (InboundAddressorRecipient = DmsServiceProvider.GetDto<IAddressorRecipient>())).Name = value;
                // Writing the name goes to the recipient, not through this topic's Set, so the
                // topic is marked here; it is marked even when the new name equals the old one.
                SetState(AlterStates.MARKED_FOR_MODIFICATION);
            }
        }

        /// <summary>
        /// Set compares recipient objects, so assigning a different recipient marks the topic
        /// modified; its Name is what the PE_ABSENDER_BEZ property above reads.
        /// </summary>
        public IAddressorRecipient InboundAddressorRecipient { get => Get<IAddressorRecipient>(); set => Set(value); }

        [DmsDataModelMapping("PA_EMPFAENGER_BEZ")]
        public string OutboundAddressorRecipientName
        {
            // Works like the inbound name: null when no recipient is held.
            get { return OutboundAddressorRecipient?.Name; }
            set
            {
                (OutboundAddressorRecipient ?? (OutboundAddressorRecipient = DmsServiceProvider.GetDto<IAddressorRecipient>())).Name = value;
                // The explicit mark is needed for the same reason as on the inbound side, since
                // only the recipient's Name changed.
                SetState(AlterStates.MARKED_FOR_MODIFICATION);
            }
        }

        public IAddressorRecipient OutboundAddressorRecipient { get => Get<IAddressorRecipient>(); set => Set(value); }
    }
}

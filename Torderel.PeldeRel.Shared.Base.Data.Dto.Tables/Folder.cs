/*
 * The stored form of a folder (Ordner) of an area of the filing plan: each mapped property is
 * stored in the column of N_ARP_ORDNER its mark names; the related records are copied into their
 * columns: Area (ARP_BEREICH_LINK, ARP_BEREICH_BEZ).
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    [DmsService(typeof(IFolder))]
    public sealed class Folder : DmsBaseDto, IFolder
    {
        public Folder() : base("N_ARP_ORDNER")
        {
            Initialize(nameof(Area), DmsServiceProvider.GetDto<IArea>());
        }

        [DmsDataModelMapping("ARP_ORDNER_ID")]
        public int Identifier { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("ARP_ORDNER_BEZ")]
        public string Name { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("ARP_ORDNER_ACL")]
        public string AccessControlList { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get => Get<DateTime>(); set => Set(value); }

        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get => Get<string>(); set => Set(value); }

        [DmsDataModelMappings(new[] { "ARP_BEREICH_LINK", "ARP_BEREICH_BEZ" }, new[] { "ARP_BEREICH_LINK" })]
        public IArea Area { get => Get<IArea>(); set => Set(value); }
    }
}

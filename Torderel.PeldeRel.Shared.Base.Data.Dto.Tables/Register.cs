/*
 * The stored form of a register of a folder of the filing plan: each mapped property is stored in
 * the column of N_ARP_REGISTER its mark names; the related records are copied into their columns:
 * Folder (ARP_ORDNER_LINK).
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    [DmsService(typeof(IRegister))]
    public sealed class Register : DmsBaseDto, IRegister
    {
        public Register() : base("N_ARP_REGISTER")
        {
            Initialize(nameof(Folder), DmsServiceProvider.GetDto<IFolder>());
        }

        [DmsDataModelMapping("ARP_REGISTER_ID")]
        public int Identifier { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("ARP_REGISTER_BEZ")]
        public string Name { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("ARP_REGISTER_ACL")]
        public string AccessControlList { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get => Get<DateTime>(); set => Set(value); }

        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get => Get<string>(); set => Set(value); }

        [DmsDataModelMappings(new[] { "ARP_ORDNER_LINK" }, new[] { "ARP_ORDNER_LINK" })]
        public IFolder Folder { get => Get<IFolder>(); set => Set(value); }
    }
}

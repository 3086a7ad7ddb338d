/*
 * The stored form of an access control list of the archive (Saperion's ACL table): each mapped
 * property is stored in the column of XSACL its mark names.
 */
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    [DmsService(typeof(IAccessList))]
    public sealed class AccessList : DmsBaseDto, IAccessList
    {
        public AccessList() : base("XSACL")
        {
        }

        [DmsDataModelMapping("ACLNAME")]
        public string Name { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("DESCRIPTION")]
        public string Description { get => Get<string>(); set => Set(value); }
    }
}

/*
 * The stored form of a key/value setting of the DMS (u_dms_eigenschaften): each mapped property is
 * stored in the column of u_dms_eigenschaften its mark names.
 */
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    [DmsService(typeof(IProperty))]
    public sealed class Property : DmsBaseDto, IProperty
    {
        public Property() : base("u_dms_eigenschaften")
        {
        }

        [DmsDataModelMapping("eigenschaft")]
        public string Name { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("wert")]
        public string Value { get => Get<string>(); set => Set(value); }
    }
}

/*
 * The views of the shared layers' objects that only those layers use: a DTO as state holder and
 * as mapping information, a data access as environment-extensible, a document as the data layer
 * fills it, and a document property as modifiable.
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.Shared.Base.PrivateInterfaces
{
    public static class PrivateInterfaceExtender
    {
        public static IStateAlterable AsStateAlterable(this IDmsBaseDto dto)
        {
            return (IStateAlterable)dto;
        }

        public static IMappingInfoProvider AsMappingInfoProvider(this IDmsBaseDto dto)
        {
            return (IMappingInfoProvider)dto;
        }

        public static IEnvironmentInfoExtensible AsEnvironmentInfoExtensible<TDto>(this IDmsDataModelAccess<TDto> dataAccess)
            where TDto : class, IDmsBaseDto
        {
            return (IEnvironmentInfoExtensible)dataAccess;
        }

        public static IDmsDocumentInternal AsDmsDocumentInternal(this IDmsDocument document)
        {
            return (IDmsDocumentInternal)document;
        }

        public static IDmsDocumentPropertyModifiable AsModifiable(this DmsDocumentProperty property)
        {
            return property;
        }
    }
}

/*
 * The base of the data mappers: it takes the untyped call of IDmsDataMapper and hands the DTO and
 * the input on to Map typed, so a mapper for one DTO type and input type writes only its Map.
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;

namespace Torderel.PeldeRel.Shared.Base.PrivateInterfaces
{
    public abstract class DmsDataMapperBase<TDto, TInput> : IDmsDataMapper
        where TDto : class, IDmsBaseDto
    {
        public void Map(IDmsBaseDto dto, object input)
        {
            if (!(dto is TDto typedDto))
                throw new ArgumentException("The mapper fills " + typeof(TDto).Name + " objects only.", nameof(dto));
            if (!(input is TInput typedInput))
                throw new ArgumentException("The mapper reads " + typeof(TInput).Name + " only.", nameof(input));
            Map(typedDto, typedInput);
        }

        protected abstract void Map(TDto dto, TInput input);
    }
}

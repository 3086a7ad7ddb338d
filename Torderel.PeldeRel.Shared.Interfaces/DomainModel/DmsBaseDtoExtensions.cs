/*
 * Compares two records of the DMS database with the comparer given, as the master-data transfer
 * does to decide whether a stored record must be updated.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public static class DmsBaseDtoExtensions
    {
        public static bool EqualsTo<TDto>(this TDto dto, TDto other, IEqualityComparer<TDto> comparer) where TDto : class
        {
            return (comparer ?? EqualityComparer<TDto>.Default).Equals(dto, other);
        }
    }
}

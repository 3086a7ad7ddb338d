/*
 * Hands out the extended side of a typed data model access (see IDmsDataModelAccessExtended): its
 * queries read through the access.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.Shared.Interfaces.Services.Extensions
{
    /// <summary>
    /// Hands a caller an IDmsDataModelAccessExtended for any typed access. An access that already
    /// implements the interface is returned as it is; any other access is wrapped in
    /// ExtendedAccess, whose QueryOperator reads through the access it holds.
    /// </summary>
    public static class DmsDataModelAccessExtensions
    {
        public static IDmsDataModelAccessExtended<TDto> AsExtendedAccess<TDto>(this IDmsDataModelAccess<TDto> access) where TDto : class, IDmsBaseDto
        {
            if (access == null)
                throw new ArgumentNullException(nameof(access));
            // The as-cast keeps an access's own extended implementation rather than wrapping it,
            // so only accesses without one get the private wrapper.
            return access as IDmsDataModelAccessExtended<TDto> ?? new ExtendedAccess<TDto>(access);
        }

        private sealed class ExtendedAccess<TDto> : IDmsDataModelAccessExtended<TDto> where TDto : class, IDmsBaseDto
        {
            private readonly IDmsDataModelAccess<TDto> access;

            public ExtendedAccess(IDmsDataModelAccess<TDto> access)
            {
                this.access = access;
            }

            /// <summary>
            /// The single filter becomes the one-element params array of Read, so QueryOperator
            /// yields exactly the records Read returns for that filter.
            /// </summary>
            public IEnumerable<TDto> QueryOperator(Expression<Func<TDto, bool>> filterExpression)
            {
                return access.Read(filterExpression);
            }
        }
    }
}

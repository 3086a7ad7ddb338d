/*
 * Marks a property or field whose value may legitimately be null. It carries no data, so only its
 * presence on a member matters.
 */
using System;
using System.ComponentModel;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Infrastructure
{
    /// <summary>
    /// Used to decorate <see cref="PropertyDescriptor"/>s and properties.
    /// </summary>
    /// <remarks>
    /// This is the attribute to flag null as a valid value for an IDmsProperty object.
    /// </remarks>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class NullValueAllowedAttribute : Attribute
    {
        public NullValueAllowedAttribute()
        {
        }
    }
}

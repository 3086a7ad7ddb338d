/*
 * Names where the caption of a property's column is found: the resource set (given at
 * construction) and the entry, else the column's key.
 */
using System;

namespace PeldeRel.Notification.Interface
{
    [AttributeUsage(AttributeTargets.Enum | AttributeTargets.Property, AllowMultiple = false)]
    public sealed class LocalizationAttribute : Attribute
    {
        public LocalizationAttribute(string resourceHandlerKey)
        {
            ResourceHandlerKey = resourceHandlerKey;
        }

        public string ResourceHandlerKey { get; }

        public string ResourceEntry { get; set; }
    }
}

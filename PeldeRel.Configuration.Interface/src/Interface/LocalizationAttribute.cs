/*
 * Names where a property's or enum's display text is found: a resource handler key given at
 * construction and an entry name set afterwards, at most one per member.
 */
using System;

namespace PeldeRel.Configuration.Interface
{
    /// <summary>
    /// Used to provide localizable resource keys for properties in the GUI
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum | AttributeTargets.Property, AllowMultiple = false)]
    public sealed class LocalizationAttribute : Attribute
    {
        /// <summary>
        /// Readonly and exposed without a setter, so the handler key cannot change after
        /// construction; every use shown passes the same key.
        /// </summary>
        private readonly string resourceHandlerKey;

        /// <summary>
        /// Gets the ResourceHandlerKey
        /// </summary>
        public string ResourceHandlerKey => resourceHandlerKey;

        /// <summary>
        /// Gets or sets the ResourceEntry
        /// </summary>
        public string ResourceEntry { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizationAttribute"/> class.
        /// </summary>
        /// <param name="resourceHandlerKey">The resource handler key.</param>
        public LocalizationAttribute(string resourceHandlerKey)
        {
            this.resourceHandlerKey = resourceHandlerKey;
        }
    }
}

/*
 * Stand-in for the host framework's mark of a settings class (Torderel.Framework
 * .ConfigurationModel.ConfigurationSerializableAttribute): the class is kept in the configuration
 * as the XML of the named data class, and built from it with its constructor taking that data.
 */
using System;

namespace Torderel.Framework.ConfigurationModel
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ConfigurationSerializableAttribute : Attribute
    {
        public ConfigurationSerializableAttribute(Type dataType)
        {
            DataType = dataType;
        }

        public Type DataType { get; }
    }
}

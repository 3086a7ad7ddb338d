/*
 * Stand-in for the host framework's choice of what a dependency gets when nothing is registered
 * for it (Torderel.Framework.ObjectBuilder.NotPresentBehavior), under the spellings the parts use.
 */
namespace Torderel.Framework.ObjectBuilder
{
    public enum NotPresentBehavior
    {
        /// <summary>A new object is built, registered and injected.</summary>
        CreateNew,
        Add = CreateNew,

        /// <summary>Null (the default value) is injected.</summary>
        ReturnNull,
        AllowNull = ReturnNull,
        ReturnDefault = ReturnNull,
        ReturnDefaultValue = ReturnNull,

        /// <summary>The member is left as it is.</summary>
        Ignore,

        /// <summary>Building fails.</summary>
        Throw,
        Exception = Throw,
        ThrowException = Throw
    }
}

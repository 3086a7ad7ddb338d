/*
 * Stand-in for a result of the host framework's validation (Torderel.Framework.Validation
 * .IValidationResult): the message (its id and text), the object and property it is about, the
 * rule set that gave it, its severity and the results it groups.
 */
using System.Collections.Generic;

namespace Torderel.Framework.Validation
{
    public interface IValidationResult
    {
        string MessageId { get; set; }

        string Message { get; }

        string Severity { get; }

        /// <summary>The name of the rule set (or the enumeration) that gave the result.</summary>
        string ValidationItemName { get; }

        object Target { get; }

        /// <summary>The value of the item that was checked.</summary>
        object ValidationItem { get; set; }

        /// <summary>The property of the target the result is about.</summary>
        string Key { get; }

        ICollection<IValidationResult> SubResults { get; }
    }
}

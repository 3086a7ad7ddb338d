/*
 * The validation stand-in's result (see IValidationResult).
 */
using System.Collections.Generic;

namespace Torderel.Framework.Validation
{
    public class ValidationResult : IValidationResult
    {
        public ValidationResult(string messageId, string message, string severity, string validationItemName, object target, string key)
        {
            MessageId = messageId;
            Message = message;
            Severity = severity;
            ValidationItemName = validationItemName;
            Target = target;
            Key = key;
        }

        public string MessageId { get; set; }

        public string Message { get; }

        public string Severity { get; }

        public string ValidationItemName { get; }

        public object Target { get; }

        public object ValidationItem { get; set; }

        public string Key { get; }

        public ICollection<IValidationResult> SubResults { get; } = new List<IValidationResult>();
    }
}

/*
 * Stand-in for the host framework's mapper of validation results to messages (Torderel.Framework
 * .Validation.IValidationMessageMapper).
 */
using Torderel.Framework.Messages;

namespace Torderel.Framework.Validation
{
    public interface IValidationMessageMapper
    {
        IMessageObject ConvertToMessageObject(IValidationResult result);
    }
}

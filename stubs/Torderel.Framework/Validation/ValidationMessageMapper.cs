/*
 * Stand-in implementation of the validation message mapper (see IValidationMessageMapper): the
 * message of the result's id with its text, severity and the result as its context.
 */
using Torderel.Framework.Messages;
using Torderel.Framework.PlugInModel;

namespace Torderel.Framework.Validation
{
    [Service(typeof(IValidationMessageMapper))]
    public sealed class ValidationMessageMapper : IValidationMessageMapper
    {
        public IMessageObject ConvertToMessageObject(IValidationResult result)
        {
            if (result == null)
                return null;
            return new MessageObject(result.MessageId) { Text = result.Message, Severity = result.Severity, Context = result };
        }
    }
}

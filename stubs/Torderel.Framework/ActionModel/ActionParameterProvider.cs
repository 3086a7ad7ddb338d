/*
 * Stand-in for the host framework's parameter of an action (Torderel.Framework.ActionModel
 * .ActionParameterProvider): a fixed object.
 */
namespace Torderel.Framework.ActionModel
{
    public class ActionParameterProvider<T> : IActionParameterProvider
    {
        private readonly T parameter;

        public ActionParameterProvider(T parameter)
        {
            this.parameter = parameter;
        }

        public object Parameter => parameter;
    }
}

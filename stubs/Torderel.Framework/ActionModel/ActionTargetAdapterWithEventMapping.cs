/*
 * Stand-in for the host framework's adapter that runs an action with a parameter when an event of
 * a control fires (Torderel.Framework.ActionModel.ActionTargetAdapterWithEventMapping).
 */
namespace Torderel.Framework.ActionModel
{
    public class ActionTargetAdapterWithEventMapping : IActionTargetAdapter
    {
        private readonly IActionManager actionManager;
        private readonly string actionKey;
        private readonly IActionParameterProvider parameterProvider;
        private readonly string eventName;
        private EventBinding binding;

        public ActionTargetAdapterWithEventMapping(IActionManager actionManager, string actionKey, object target, IActionParameterProvider parameterProvider, string eventName)
        {
            this.actionManager = actionManager;
            this.actionKey = actionKey;
            Target = target;
            this.parameterProvider = parameterProvider;
            this.eventName = eventName;
        }

        public object Target { get; }

        public void Bind()
        {
            if (binding == null)
                binding = new EventBinding(Target, eventName, () => actionManager.Execute(actionKey, parameterProvider?.Parameter));
        }

        public void Unbind()
        {
            binding?.Remove();
            binding = null;
        }
    }
}

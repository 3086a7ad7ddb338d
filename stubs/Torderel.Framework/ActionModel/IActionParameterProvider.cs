/*
 * Stand-in for what hands an action the object it is run for (Torderel.Framework.ActionModel
 * .IActionParameterProvider).
 */
namespace Torderel.Framework.ActionModel
{
    public interface IActionParameterProvider
    {
        object Parameter { get; }
    }
}

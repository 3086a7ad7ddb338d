/*
 * Stand-in for the input of an e-invoice recognition on the maker's service bus
 * (Torderel.ZUGFeRD.Interface.ServiceBus.InputInfo); nothing here sends one.
 */
namespace Torderel.ZUGFeRD.Interface.ServiceBus
{
    public class InputInfo
    {
    }
}

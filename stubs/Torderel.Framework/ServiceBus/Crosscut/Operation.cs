/*
 * Stand-in for an operation of the maker's service bus (Torderel.Framework.ServiceBus.Crosscut
 * .Operation), the base of the data a service-bus request carries. The service bus host is not
 * rebuilt; nothing here sends an operation.
 */
namespace Torderel.Framework.ServiceBus.Crosscut
{
    public class Operation
    {
    }
}

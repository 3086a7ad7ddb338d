/*
 * The placeholder order that the system settings name for law-firm records without an order.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public sealed class AdvocateDefaultOrder
    {
        public string YearNumber { get; set; }

        public string Name { get; set; }
    }
}

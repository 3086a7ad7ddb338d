/*
 * The placeholder client that the system settings name for law-firm records without a client.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public sealed class AdvocateDefaultClient
    {
        public string Identifier { get; set; }

        public string Number { get; set; }

        public string Name { get; set; }
    }
}

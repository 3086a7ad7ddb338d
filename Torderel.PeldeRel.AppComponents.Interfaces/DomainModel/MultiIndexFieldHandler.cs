/*
 * The field handler of a multi-index field: its name and the key under which its class is
 * registered in the host's type catalog.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    public class MultiIndexFieldHandler
    {
        public string Name { get; set; }

        public string TypeKeyRef { get; set; }
    }
}

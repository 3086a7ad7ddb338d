/*
 * Where a value of the mask configuration that a mask is asked to confirm comes from: the default
 * configuration, the stored configuration, or a change of the stored one while the mask is open.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public enum ConfiguredProperty
    {
        DefaultValue,
        ExternalValue,
        ExternallyUpdated
    }
}

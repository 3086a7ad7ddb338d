/*
 * A control configuration that gives a copy of itself (a snapshot the configuration page compares
 * and restores).
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IMaskControlConfigurationSerializable
    {
        IMaskControlConfiguration SerializeCopy();
    }
}

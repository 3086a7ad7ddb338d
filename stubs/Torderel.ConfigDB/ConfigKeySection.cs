/*
 * Stand-in: the sections of a component's settings.
 */
namespace Torderel.ConfigDB
{
    public enum ConfigKeySection
    {
        Local
    }
}

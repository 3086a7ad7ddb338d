/*
 * A mask's confirmation of a configured value of one of its controls: it gives the value to use,
 * mostly the preferred (configured) one.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public delegate bool ConfirmConfigurationValue(string controlName, ConfiguredProperty configuredProperty, bool preferredValue);
}

/*
 * The configuration of the index masks: the configurable mask parts, a part's configurations, the
 * controls a configuration makes mandatory (as the mask confirms them), and saving, resetting to
 * the defaults and whether there is anything to reset.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IMaskConfigurationManager
    {
        IList<string> GetAvailableMaskParts();

        IMaskPresentation GetConfigurationPresentation(string maskPart);

        IAvailableMaskConfiguration GetConfiguration(string maskPart, string configurationKey);

        IList<string> GetMandatoryControls(IAvailableMaskConfiguration configuration, ConfirmConfigurationValue confirmConfigurationValue);

        void SaveConfiguration(IAvailableMaskConfiguration configuration);

        void ResetConfiguration();

        bool CanResetConfiguration();
    }
}

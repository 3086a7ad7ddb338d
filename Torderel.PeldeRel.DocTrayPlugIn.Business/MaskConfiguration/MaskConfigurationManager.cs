/*
 * The program's mask configuration (see IMaskConfigurationManager): the default configuration of
 * the masks (DefaultMaskConfiguration) with the configurations the administrator saved in the
 * enterprise settings (key PeldeRel.Settings.MaskConfiguration) in their place. Each call reads the
 * saved settings anew and hands out objects of its own, so what a page changes counts only once it
 * is saved. A control is mandatory when the mask confirms its configured flag (as the stored value,
 * or the default one when nothing is stored for the configuration).
 */
using System.Collections.Generic;
using System.Linq;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.SettingsModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    [Service(typeof(IMaskConfigurationManager))]
    public sealed class MaskConfigurationManager : IMaskConfigurationManager
    {
        /// <summary>
        /// Every read and write of the saved configurations uses this context together with
        /// SettingsKey, so both must stay the same for saved settings to be found again.
        /// </summary>
        private const string SettingsContext = "PeldeRel.Dokumentekorb.SettingsContext.Enterprise";
        private const string SettingsKey = "PeldeRel.Settings.MaskConfiguration";

        private readonly ISettingsManager settingsManager;

        [InjectionConstructor]
        public MaskConfigurationManager([ServiceDependency] ISettingsManager settingsManager)
        {
            this.settingsManager = settingsManager;
        }

        /// <summary>
        /// Load deserializes the embedded default file anew on each call, so this gives each part's
        /// Type in file order and never includes parts that exist only in the saved settings.
        /// </summary>
        public IList<string> GetAvailableMaskParts()
        {
            return DefaultMaskConfiguration.Load().MaskParts.Select(part => part.Type).ToList();
        }

        public IMaskPresentation GetConfigurationPresentation(string maskPart)
        {
            // The part itself is the presentation, because ConfigurableMaskPart implements
            // IMaskPresentation; an unknown part gives null.
            return ReadMaskPart(maskPart);
        }

        public IAvailableMaskConfiguration GetConfiguration(string maskPart, string configurationKey)
        {
            ConfigurableMaskPart part = ReadMaskPart(maskPart);
            // Gives null when the part is unknown or none of its configurations has this Id;
            // otherwise the first match, which is the saved version when one exists.
            return part?.ConfigurationList.FirstOrDefault(configuration => configuration.Id == configurationKey);
        }

        public IList<string> GetMandatoryControls(IAvailableMaskConfiguration configuration, ConfirmConfigurationValue confirmConfigurationValue)
        {
            // The confirm delegate is told whether the flags came from the saved settings (any
            // saved configuration with the same Id) or from the shipped defaults.
            ConfiguredProperty source = ReadSettings().Configurations.Any(saved => saved.Id == configuration.Id)
                ? ConfiguredProperty.ExternalValue
                : ConfiguredProperty.DefaultValue;
            // Controls whose AssociatedControl equals their Parent are left out. Without a
            // delegate the Mandatory flag decides; with one, the delegate gets the control, the
            // source and the flag. Example: A (Position 2, mandatory), B (Position 1, mandatory)
            // and C (not mandatory) give "B", "A".
            return configuration.ControlConfiguration.Values
                                .Where(control => control.AssociatedControl != control.Parent)
                                .Where(control => confirmConfigurationValue == null
                                    ? control.Mandatory
                                    : confirmConfigurationValue(control.AssociatedControl, source, control.Mandatory))
                                .OrderBy(control => control.Position)
                                .Select(control => control.AssociatedControl)
                                .ToList();
        }

        public void SaveConfiguration(IAvailableMaskConfiguration configuration)
        {
            // A null configuration is ignored, and nothing is written.
            if (configuration == null)
                return;
            MaskConfigurationSettings settings = ReadSettings();
            // Removing every saved entry with the same Id first keeps at most one saved
            // configuration per Id; the new one is appended at the end.
            settings.Configurations.RemoveAll(saved => saved.Id == configuration.Id);
            // The controls are copied into new objects, so later edits to the caller's
            // configuration do not reach the stored settings until it is saved again.
            settings.Configurations.Add(new AvailableMaskConfiguration
            {
                Id = configuration.Id,
                Name = configuration.Name,
                Controls = configuration.ControlConfiguration.Values.Select(control => new MaskControlConfiguration
                {
                    Name = control.Name,
                    AssociatedControl = control.AssociatedControl,
                    Parent = control.Parent,
                    Mandatory = control.Mandatory,
                    Visible = control.Visible,
                    Sticky = control.Sticky,
                    Position = control.Position
                }).ToList()
            });
            // The whole settings object is written back under the same context and key, replacing
            // what was stored.
            settingsManager.WriteSettings(SettingsContext, settings, SettingsKey);
        }

        public void ResetConfiguration()
        {
            // Storing an empty list makes every configuration fall back to the defaults, and
            // CanResetConfiguration then returns false.
            settingsManager.WriteSettings(SettingsContext, new MaskConfigurationSettings(), SettingsKey);
        }

        public bool CanResetConfiguration()
        {
            // True only when at least one configuration has been saved.
            return ReadSettings().Configurations.Count > 0;
        }

        private MaskConfigurationSettings ReadSettings()
        {
            // Callers use Configurations on the result without a null check.
            return settingsManager.ReadSettings<MaskConfigurationSettings>(SettingsContext, SettingsKey, true, Torderel.Framework.SettingsModel.NotPresentBehavior.CreateNew);
        }

        private ConfigurableMaskPart ReadMaskPart(string maskPart)
        {
            // Because Load builds a new object, replacing entries in its ConfigurationList below
            // changes nothing for other callers.
            ConfigurableMaskPart part = DefaultMaskConfiguration.Load().MaskParts.FirstOrDefault(candidate => candidate.Type == maskPart);
            if (part == null)
                return null;
            MaskConfigurationSettings settings = ReadSettings();
            // Each default configuration is swapped for the saved one with the same Id, in the
            // default order; saved configurations whose Id is not among the defaults are not
            // added.
            for (int i = 0; i < part.ConfigurationList.Count; i++)
            {
                AvailableMaskConfiguration saved = settings.Configurations.FirstOrDefault(configuration => configuration.Id == part.ConfigurationList[i].Id);
                if (saved != null)
                    part.ConfigurationList[i] = saved;
            }
            return part;
        }
    }
}

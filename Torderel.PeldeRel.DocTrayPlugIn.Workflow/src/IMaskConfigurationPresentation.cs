/*
 * The state behind the mask configuration page: the mask parts of the installed environment, the
 * configurations of the chosen part, the control settings of the chosen configuration with their
 * snapshot, and saving, restoring the snapshot and resetting to the defaults.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
    public interface IMaskConfigurationPresentation
    {
        BindingList<IConfigurableMaskPart> MaskParts { get; }

        IConfigurableMaskPart SelectedMaskPart { get; set; }

        BindingList<IAvailableMaskConfiguration> Configurations { get; }

        IAvailableMaskConfiguration SelectedConfiguration { get; set; }

        BindingList<IMaskControlConfiguration> ControlConfiguration { get; set; }

        IList<IMaskControlConfiguration> ControlConfigurationOnStartup { get; }

        bool CanReset { get; }

        bool IsDirty { get; }

        void Save();

        void Reset();

        void Restore();
    }
}

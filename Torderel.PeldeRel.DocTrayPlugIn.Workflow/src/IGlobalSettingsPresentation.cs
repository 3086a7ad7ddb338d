/*
 * The state behind the global settings page: the two settings of the enterprise, and saving them.
 */
using System.ComponentModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
    public interface IGlobalSettingsPresentation : INotifyPropertyChanged
    {
        bool UseLegacyBetreff { get; set; }

        bool EnableEditBetreff { get; set; }

        void Save();
    }
}

/*
 * Reads client settings through the injected access controller and records each one as a
 * DmsSetting keyed by "section.key", holding both the current value and the value as first read.
 * The collection is shared as state under a named state entry. When another component publishes a
 * new collection, the StateChanged handler runs on the user interface thread, replaces the local
 * collection and raises PropertyChanged so bound views refresh. ReadSetting needs the access
 * controller to be injected before it is called.
 */
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.EventModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.StateModel;
using System.Collections.Generic;
using System.ComponentModel;

namespace PeldeRel.Configuration.Presentation
{

    public sealed class SettingsControllerBase : Controller, INotifyPropertyChanged
    {
        #region Fields (2)

        /// <summary>
        /// All configuration properties mapped to there respective sections and keys.
        /// </summary>
        private Dictionary<string, IDmsSetting> dmsSettingsCollection;

        #endregion Fields

        #region Properties (2)

		/// <summary>
		/// Gets the settings collection.
		/// </summary>
		[State("PeldeRel.Configuration.SettingsCollection")]
        public Dictionary<string, IDmsSetting> DmsSettingsCollection
        {
            get
            {
                // The collection is created lazily, so callers never get null and ReadSetting can
                // add entries without any setup step.
                if (dmsSettingsCollection == null)
                {
                    dmsSettingsCollection = new Dictionary<string, IDmsSetting>();
                }
                return dmsSettingsCollection;
            }
            private set
            {
                // Replacing the whole collection raises PropertyChanged with the property name,
                // which is how listeners such as the view learn of a new collection.
                dmsSettingsCollection = value;
                FirePropertyChanged("DmsSettingsCollection");
            }
        }

        /// <summary>
        /// Notify updated settings collection.
        /// Called when DmsSettingsCollection has changed.
        /// </summary>
        [StateChanged("PeldeRel.Configuration.SettingsCollection", ThreadOption.UserInterface)]
        public void DmsSettingsCollectionChanged(object sender, StateChangedEventArgs e)
        {
            // A null published value is ignored, so the current collection stays in place.
            if (e.NewValue != null)
            {
                // The "as" cast yields null if the published value is another type; the getter
                // then creates a new empty dictionary on the next read.
                DmsSettingsCollection = e.NewValue as Dictionary<string, IDmsSetting>;
            }
        }

        /// <summary>
        /// Gets or sets the saperion access controller.
        /// </summary>
        /// <value>The saperion access controller.</value>
        [ServiceDependency]
        public ISaperionAccessController SaperionAccessController { get; set; }

        #endregion Properties

        #region Methods (3)

        /// <summary>
        /// Reads a configuration property using a logical section and key.
        /// Stores the setting in the public collection.
        /// </summary>
        /// <param name="section">The logical section.</param>
        /// <param name="key">The logical key.</param>
        /// <param name="iniFile">The logical ini file.</param>
        /// <returns></returns>
        public string ReadSetting(string section, string key, int iniFile)
        {
            string value = SaperionAccessController.ReadString(section, key, "");
            // Value and OriginalValue start equal, so the setting counts as unchanged until Value
            // is edited.
            IDmsSetting setting = new DmsSetting
            {
                Section = section,
                Key = key,
                Value = value,
                IniFile = iniFile,
                OriginalValue = value
            };
            // Section "Client" and key "Path" give the entry "Client.Path". Dictionary.Add throws
            // ArgumentException if the same pair was already read into this collection. Pairs such
            // as "a.b"+"c" and "a"+"b.c" both map to "a.b.c".
            DmsSettingsCollection.Add(section + "." + key, setting);
            return value;
        }

       #endregion Methods
    #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string property)
        {
            // With no subscribers the event is null, and nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        #endregion
    }
}

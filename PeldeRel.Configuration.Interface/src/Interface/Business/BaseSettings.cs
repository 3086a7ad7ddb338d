/*
 * Holds two saved view settings, the property page's closing behavior and the pending-changes grid
 * layout, as an ISettings object. XML serialization writes it under the root BaseSettings, with
 * each property as an element of its own name. PrepareSaving does nothing, so the values are saved
 * exactly as set.
 */
using System.Xml.Serialization;
using Torderel.Framework.Settings.Base;
using Torderel.Framework.SettingsModel;
using Torderel.Framework.Windows.Controls;

namespace PeldeRel.Configuration.Interface.Business
{
    [XmlSerializerAssembly]
    [XmlRoot("BaseSettings")]
    [System.Serializable]
    public class BaseSettings : ISettings
    {
        #region Propertys

        /// <summary>
        /// Returns or sets the ClosingBehavior for the current view.
        /// </summary>
        [XmlElement("PropertyPageSetting")]
        public ClosingBehavior PropertyPageSetting { get; set; }

        /// <summary>
        /// Returns or sets the setting of the PendingChangesView-Grid.
        /// </summary>
        [XmlElement("PendingChangesViewGridSetting")]
        public GridSettings PendingChangesViewGridSetting { get; set; }

        #endregion

        #region ISettings Members

        /// <summary>
        /// Determines whether the settings are dirty.
        /// </summary>
        [XmlIgnore]
        public bool IsDirty
        {
            // Always reports dirty, and the setter discards its value, so any check of IsDirty
            // sees these settings as changed.
            get { return true; }
            set { }
        }

        /// <summary>
        /// Is called before saving the settings.
        /// </summary>
        public void PrepareSaving()
        {
            // empty
        }

        #endregion
    }
}

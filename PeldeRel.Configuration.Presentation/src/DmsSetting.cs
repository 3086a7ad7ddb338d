/*
 * A settable record for one configuration entry: its section, key and ini file number, its current
 * value, the value as first read, and a delete flag. Every setter stores the new value and then
 * raises PropertyChanged with the property name. Bound controls therefore update on any
 * assignment, even when the new value equals the old one. Value and OriginalValue are kept apart
 * so an edit can be detected by comparing them.
 */
using PeldeRel.Configuration.Interface.Business;
using System.ComponentModel;

namespace PeldeRel.Configuration.Presentation
{
    /// <summary>
    /// A dms configuration setting (properties)
    /// </summary>
    public sealed class DmsSetting : IDmsSetting, INotifyPropertyChanged
    {
        private string key;
        public string Key
        {
            get { return this.key; }
            set
            {
                this.key = value;
                FirePropertyChanged("Key");
            }
        }
        private string section;
        public string Section
        {
            get { return this.section; }
            set
            {
                this.section = value;
                FirePropertyChanged("Section");
            }
        }

        private string value;
        public string Value
        {
            get { return this.value; }
            set
            {
                // Inside this setter "value" is the incoming argument, so "this." is needed to
                // reach the field of the same name.
                this.value = value;
                FirePropertyChanged("Value");
            }
        }

        private int iniFile;
        public int IniFile
        {
            get { return this.iniFile; }
            set
            {
                this.iniFile = value;
                FirePropertyChanged("IniFile");
            }
        }

        private string originalValue;
        public string OriginalValue
        {
            get { return this.originalValue; }
            set
            {
                this.originalValue = value;
                FirePropertyChanged("OriginalValue");
            }
        }

        /// <summary>
        /// Starts as false, so a new entry is not marked for deletion.
        /// </summary>
        private bool deleteEntry;
        public bool DeleteEntry
        {
            get { return this.deleteEntry; }
            set
            {
                this.deleteEntry = value;
                FirePropertyChanged("DeleteEntry");
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// With no subscribers the event is null and firing does nothing.
        /// </summary>
        private void FirePropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}

/*
 * Settings object that holds the name of the last used profile for XML serialization. The Profile
 * setter sets IsDirty only when the value changes. IsDirty is excluded from the XML and is not
 * cleared here, and PrepareSaving does nothing.
 */
using System;
using System.Xml.Serialization;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.SettingsModel;

namespace PeldeRel.Notification.Presentation
{
    [Serializable]
    [XmlSerializerAssembly]
    public sealed class LastUsedProfilSettings : ISettings
    {

        private String profile;
        public String Profile
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(profile);
                    return profile;
                }
            }
            set
            {
                using (Tracer.TraceMethod(value))
                {
                    if (profile == value)
                    {
                        return;
                    }

                    profile = value;
                    IsDirty = true;
                }
            }
        }

        [XmlIgnore]
        public Boolean IsDirty { get; set; }

        public void PrepareSaving()
        {
        }
    }
}

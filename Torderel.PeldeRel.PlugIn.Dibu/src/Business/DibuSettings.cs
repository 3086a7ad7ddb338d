/*
 * Per-user bookkeeping settings, XML-serialized by the settings framework: the status to set, the
 * start filter and the visibility for documents and for receipts, the starting quick info, the
 * client-change flags and the scenario the settings belong to.
 */
using Torderel.Framework.Diagnostics;
using Torderel.Framework.SettingsModel;
using Torderel.Framework.WorkItemModel;
using System;
using System.Xml.Serialization;

namespace Torderel.PeldeRel.PlugIn.Dibu.Business
{
    [Serializable]
    [XmlSerializerAssembly]
    public class DibuSettings : ISettings
    {
        public string DocumentStatusToSet { get; set; }
        public string DocumentFilterIdAtStart { get; set; }
        public bool DocumentVisible { get; set; }

        public string BelegStatusToSet { get; set; }
        public string BelegFilterIdAtStart { get; set; }
        public bool BelegVisible { get; set; }

        public string StartingQuickInfo { get; set; }

        /// <summary>
        /// DmsSzenario compares this with the active scenario ID and discards stored settings that
        /// belong to a different scenario.
        /// </summary>
        public int InstalledSzenario { get; set; }

        public bool DocumentMandantenwechsel { get; set; }
        public bool BelegMandantenwechsel { get; set; }

        #region ISettings Implementation and Settings Synchronization
        /// <summary>
        /// Runtime-only flags excluded from XML; DmsSzenario.WriteSettings writes only when IsDirty
        /// is set.
        /// </summary>
        [XmlIgnore]
        public bool IsDirty { get; set; }

        [XmlIgnore]
        public bool Individual { get; set; }

        public void PrepareSaving()
        {

        }

        /// <summary>
        /// Copies every property from source to target, including the runtime-only IsDirty and
        /// Individual flags. It does not read this instance's own values.
        /// </summary>
        public void SynchronizeSettings(DibuSettings source, DibuSettings target)
        {
            using (Tracer.TraceMethod(Tracer.IMPORTANTINFORMATION, "Torderel.PeldeRel.PlugIn.Dibu", this, source, target))
            {
                target.BelegFilterIdAtStart = source.BelegFilterIdAtStart;
                target.BelegStatusToSet = source.BelegStatusToSet;
                target.BelegVisible = source.BelegVisible;
                target.DocumentFilterIdAtStart = source.DocumentFilterIdAtStart;
                target.DocumentStatusToSet = source.DocumentStatusToSet;
                target.DocumentVisible = source.DocumentVisible;
                target.InstalledSzenario = source.InstalledSzenario;
                target.IsDirty = source.IsDirty;
                target.Individual = source.Individual;
                target.StartingQuickInfo = source.StartingQuickInfo;
                target.DocumentMandantenwechsel = source.DocumentMandantenwechsel;
                target.BelegMandantenwechsel = source.BelegMandantenwechsel;
            }
        }
        #endregion
    }
}

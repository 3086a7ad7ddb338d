using System.Xml.Serialization;
using Torderel.Framework.Settings.Base;
using Torderel.Framework.Windows.Controls.Grid;

namespace PeldeRel.Configuration.Interface.Business
{
    /// <summary>
    /// Dmsfeld
    /// </summary>
    [System.Serializable]
    [XmlSerializerAssembly]
    [XmlRoot("Field")]
    public sealed class Field
    {
        /// <summary>
        /// Bezeichnung des Feldes in der Maske
        /// </summary>
        [XmlElement("FeldbezeichnungMaske")]
        [ListDropDownInfo(Visible = true, SearchStrategy = DropDownSearchStrategy.StartsWith)]
        [ListInfo(Visible = true, WidthPercent = 50)]
        [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "FeldbezeichnungMaske")]
        public string FeldbezeichnungMaske { get; set; }

        /// <summary>
        ///  Bezeichnung des Feldes in der Datenbank
        /// </summary>
        [XmlElement("FeldbezeichnungDb")]
        [ListDropDownInfo(Visible = false)]
        [ListInfo(Visible = true, WidthPercent = 50)]
        [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "FeldbezeichnungDb")]
        public string FeldbezeichnungDb { get; set; }

        /// <summary>
        ///  Bezeichnung der Registerkarte in der Maske
        /// </summary>
        [XmlElement("Registerkarte")]
        [ListDropDownInfo(Visible = false)]
        [ListInfo(Visible = false)]
        public string Registerkarte { get; set; }
    }
}

/*
 * Defines the XML setup tree. The MultiIndexPartner root holds a Partner element with a name
 * attribute and a FieldHandlers array. Each FieldHandler carries a name and a typeKeyRef and holds
 * Models; each Model holds Archives; each Archive holds Fields, whose settings are all XML
 * attributes. Every node pairs a settable List property, which XmlSerializer reads and writes,
 * with a read-only interface view that returns that same list. Each list getter creates an empty
 * list on demand, so a missing element in the XML yields an empty collection rather than null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart {

    /// <summary>
    /// Is responsible for the the multiindex setup. The corresponding <seealso cref="DmsMultiIndexPartnerSetup"/> holds this data. 
    /// <note>This is the setup data.</note>
    /// </summary>
    [Serializable]
    [XmlRoot("MultiIndexPartner")]
    public sealed class DmsMultiIndexPartnerSetupData : IDmsMultiIndexPartnerSetupData {

        /// <summary>
        /// Holds the field-handlers.
        /// </summary>
        private List<FieldHandler> _fieldHandlers;

        /// <summary>
        /// Gets or sets the partner.
        /// </summary>
        [XmlElement("Partner")]
        public Partner PartnerInfo { get; set; }

        /// <summary>
        /// Gets or sets the field-handler list.
        /// </summary>
        [XmlArrayItem(typeof(FieldHandler))]
        [XmlArray("FieldHandlers")]
        public List<FieldHandler> FieldHandlers {
            // The getter never returns null. For example, after FieldHandlers is set to null,
            // FieldHandlers.Count reads 0.
            get {
                if (_fieldHandlers == null) {
                    _fieldHandlers = new List<FieldHandler>();
                }

                return _fieldHandlers;
            }
            set {
                // A null value is accepted here; the next get replaces it with an empty list.
                _fieldHandlers = value;
            }
        }

        #region IDmsMultiIndexPartnerSetupData Member

        /// <summary>
        /// Gets the partner.
        /// </summary>
        /// <value>
        /// The partner.
        /// </value>
        public IPartner Partner {
            // Returns null when the XML has no Partner element.
            get { return PartnerInfo; }
        }

        /// <summary>
        /// Gets the field-handler list.
        /// </summary>
        /// <value>
        /// The field-handler list.
        /// </value>
        public IReadOnlyCollection<IFieldHandler> FieldHandlerList {
            // Returns the same List instance through covariant interface conversion, so later
            // changes to FieldHandlers show through this view.
            get { return this.FieldHandlers; }
        }

        #endregion
    }

    /// <summary>
    /// <note>This is the setup data.</note>
    /// </summary>
    public sealed class Partner : IPartner {

        /// <summary>
        /// Gets or sets the partner's name.
        /// </summary>
        [XmlAttribute("name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// <note>This is the setup data.</note>
    /// </summary>
    public sealed class FieldHandler : IFieldHandler {

        /// <summary>
        /// Holds the filed-handler`s models.
        /// </summary>
        private List<Model> _models;

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [XmlAttribute("name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the type key reference.
        /// </summary>
        [XmlAttribute("typeKeyRef")]
        public string TypeKeyRef { get; set; }

        #region IFieldHandler Member

        /// <summary>
        /// Gets the model list.
        /// </summary>
        /// <value>
        /// The model list.
        /// </value>
        public IReadOnlyCollection<IModel> ModelList {
            // Same list instance as Models, seen through IReadOnlyCollection<IModel>, so it is
            // never null.
            get { return this.Models; }
        }

        /// <summary>
        /// Gets or sets the models.
        /// </summary>
        [XmlArray("Models")]
        [XmlArrayItem(typeof(Model))]
        public List<Model> Models {
            // Lazy creation keeps a FieldHandler without a Models element enumerable as empty.
            get {
                if (_models == null) {
                    _models = new List<Model>();
                }

                return _models;
            }
            set {
                _models = value;
            }
        }

        #endregion
    }

    /// <summary>
    /// <note>This is the setup data.</note>
    /// </summary>
    public sealed class Model : IModel {

        /// <summary>
        /// Holds the archives.
        /// </summary>
        private List<Archive> _archives;

        /// <summary>
        /// Gets or sets the DMS model.
        /// </summary>
        [XmlAttribute("dmsModel")]
        public DmsModel DmsModel { get; set; }

        #region IModel Member

        /// <summary>
        /// Gets the archive list.
        /// </summary>
        /// <value>
        /// The archive list.
        /// </value>
        public IReadOnlyCollection<IArchive> ArchiveList {
            // Same list instance as Archives, so edits to Archives are visible here.
            get { return this.Archives; }
        }

        /// <summary>
        /// Gets or sets the archives.
        /// </summary>
        [XmlArray("Archives")]
        [XmlArrayItem(typeof(Archive))]
        public List<Archive> Archives
        {
            // An empty list is created on first read when no Archives element was deserialized or
            // null was assigned.
            get
            {
                if (_archives == null)
                {
                    _archives = new List<Archive>();
                }

                return _archives;
            }
            set
            {
                _archives = value;
            }
        }

        #endregion
    }

    /// <summary>
    /// <note>This is the setup data.</note>
    /// </summary>
    public sealed class Archive : IArchive {

        /// <summary>
        /// Holds the archive's field-list.
        /// </summary>
        private List<Field> _fields;

        /// <summary>
        /// Gets or sets the name of the archive.
        /// </summary>
        [XmlAttribute("archivName")]
        public string ArchiveName { get; set; }

        #region IArchive Member

        /// <summary>
        /// Gets the field list.
        /// </summary>
        /// <value>
        /// The field list.
        /// </value>
        public IReadOnlyCollection<IField> FieldList {
            // Same list instance as Fields, seen as IReadOnlyCollection<IField>.
            get { return this.Fields; }
        }

        /// <summary>
        /// Gets or sets the fields.
        /// </summary>
        [XmlArray("Fields")]
        [XmlArrayItem(typeof(Field))]
        public List<Field> Fields
        {
            // Never returns null; an archive without a Fields element reads as an empty field
            // list.
            get
            {
                if (_fields == null)
                {
                    _fields = new List<Field>();
                }

                return _fields;
            }
            set
            {
                // Null is allowed and is turned into an empty list on the next read.
                _fields = value;
            }
        }

        #endregion
    }

    /// <summary>
    /// <note>This is the setup data.</note>
    /// </summary>
    public sealed class Field : IField {

        /// <summary>
        /// Gets or sets the physical name.
        /// </summary>
        [XmlAttribute("physicalName")]
        public string PhysicalName { get; set; }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        [XmlAttribute("displayName")]
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the type of the control.
        /// </summary>
        [XmlAttribute("controlType")]
        public MultiIndexControlType ControlType { get; set; }

        /// <summary>
        /// Gets or sets the value list.
        /// </summary>
        [XmlAttribute("valueList")]
        public string ValueList { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [validate on leave].
        /// </summary>
        [XmlAttribute("validateOnLeave")]
        public bool ValidateOnLeave { get; set; }

        /// <summary>
        /// This is the Type for the field contents as it is used in the Backend
        /// </summary>
        [XmlAttribute("backendValueType")]
        public string BackendValueType { get; set; }

        /// <summary>
        /// Gets or sets the format string.
        /// </summary>
        [XmlAttribute("formatString")]
        public string FormatString { get; set; }

        /// <summary>
        /// Gets or sets the input mask.
        /// </summary>
        [XmlAttribute("inputMask")]
        public string InputMask { get; set; }
		
		/// <summary>
        /// Gets or sets the allowed input chars.
        /// </summary>
        [XmlAttribute("inputChars")]
        public string InputChars { get; set; }

        /// <summary>
        /// Gets or sets the length for input.
        /// </summary>
        [XmlAttribute("inputLength")]
        public int InputLength { get; set; }

        /// <summary>
        /// Gets or sets the type of the format for the field. Use the format type of the type you want to use in your field. E.g. "Torderel.PeldeRel.Shared.ComponentsBase.DmsCurrencyType"
        /// </summary>
        [XmlAttribute("formatType")]
        public string FormatType { get; set; }

        /// <summary>
        /// Gets or sets the resource key for a hint.
        /// </summary>
        [XmlAttribute("hintResourceKey")]
        public string HintResourceKey { get; set; }

        /// <summary>
        /// Gets or sets the resource handler key for <see cref="HintResourceKey"/>. In normal cases this is not needed and uses the setup xml key. If you want to reference resource keys from other scripts, you can set this handler to the script you want to use the resource keys from.
        /// </summary>
        [XmlAttribute("hintResourceHandlerKey")]
        public string HintResourceHandlerKey { get; set; }
    }
}

/*
 * Maps the attributes of the "Dokument" XML element onto properties. Each XmlAttribute name
 * doubles as the DMS field name that LawyerDocumentProperties.AsOfficeDocumentProperties uses as
 * the office property key. A missing attribute leaves int properties at 0 and string properties at
 * null, and both are then left out of the office properties. ClientId is never read from XML; it
 * is set only by the client lookup and exported as MANDANT_ID.
 */
using System.Xml.Serialization;

namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
  #region %CLASSSUMMARY:LawyerDocument%

  /// <summary>
  /// container for lawyer-infos
  /// </summary>
  public sealed class LawyerDocument
  {
    #region Properties

    /// <summary>
    /// filename for local file
    /// </summary>
    [XmlAttribute("OriginalPath")]
    public string OriginalPath { get; set; }
    /// <summary>
    /// DMS-unique doc-id
    /// </summary>
    [XmlAttribute("UNIQUE_DOK_ID")]
    public string UniqueDocId { get; set; }
    /// <summary>
    /// The int properties need integer text in the XML; any other text makes deserialization throw,
    /// and a value of 0 counts as unset when exporting.
    /// </summary>
    [XmlAttribute("ARP_BEREICH_ID")]
    public int ArpBereichId { get; set; }
    [XmlAttribute("ARP_ORDNER_ID")]
    public int ArpOrdnerId { get; set; }
    [XmlAttribute("ARP_REGISTER_ID")]
    public int ArpRegisterId { get; set; }
    [XmlAttribute("BETREFF")]
    public string Subject { get; set; }
    [XmlAttribute("BEMERKUNG")]
    public string Remark { get; set; }
    [XmlAttribute("RA_AKTEN_NR")]
    public string CaseFileNumber { get; set; }
    [XmlAttribute("RA_REGISTER_NR")]
    public string RegisterNumber { get; set; }
    [XmlAttribute("RA_LFD_AKTEN_NR")]
    public string RunningCaseFileNumber { get; set; }
    [XmlAttribute("RA_AKTEN_JAHR")]
    public string CaseFileYear { get; set; }
    [XmlAttribute("RA_AKTEN_STANDORT")]
    public string CaseFileLocation { get; set; }
    [XmlAttribute("RA_AKTEN_U_STANDORT")]
    public string CaseFileULocation { get; set; }
    [XmlAttribute("RA_GER_AZ")]
    public string GerichtlichesAktenzeichen { get; set; }
    /// <summary>
    /// Number and name are separate properties; a 0 number is dropped on export, while its name
    /// string is still exported if it is neither empty nor "0".
    /// </summary>
    [XmlAttribute("RA_REFERAT_NR")]
    public int ReferatNumber { get; set; }
    [XmlAttribute("RA_REFERAT")]
    public string Referat { get; set; }
    [XmlAttribute("RA_SB_NR")]
    public int SachbearbeiterNumber { get; set; }
    [XmlAttribute("RA_SB")]
    public string Sachbearbeiter { get; set; }
    [XmlAttribute("RA_PARTNER_NR")]
    public int PartnerNumber { get; set; }
    [XmlAttribute("RA_PARTNER")]
    public string Partner { get; set; }
    [XmlAttribute("RA_RUBRUM")]
    public string Rubrum { get; set; }
    [XmlAttribute("RA_PROJEKT_NR")]
    public string ProjectNumber { get; set; }
    [XmlAttribute("AUFTRAG_AJ_NR")]
    public string OrderCreationNumber { get; set; }
    /// <summary>
    /// This value is the key LawyerDocumentDataAccess uses to find the client and set ClientId;
    /// without it ClientId stays null.
    /// </summary>
    [XmlAttribute("MANDANT_NR")]
    public string ClientNumber { get; set; }
    [XmlAttribute("MANDANT_BEZ")]
    public string ClientName { get; set; }
    [XmlAttribute("HANDAKTE_CHECK")]
    public string HandakteCheck { get; set; }
    /// <summary>
    /// runtime-origin-flag
    ///   |-> TORDEREL Download    =       MIDAS
    /// </summary>
    [XmlAttribute("TORDEREL_ANWENDUNG")]
    public string TorderelComponentId { get; set; }
    /// <summary>
    /// sys-doc-types for DMS being selected by Lawyers, e.g. DOCV
    /// </summary>
    [XmlAttribute("SYSDOCTYPES")]
    public string SysDocTypes { get; set; }
    /// <summary>
    /// The date is kept as the raw attribute string, so no date parsing or format check happens
    /// here.
    /// </summary>
    [XmlAttribute("ERSTELL_DATUM")]
    public string CreationDate { get; set; }
    [XmlAttribute("DOKU_STATUS")]
    public string DocumentState { get; set; }
    [XmlAttribute("VJ")]
    public string LastYear { get; set; }
    [XmlAttribute("VM")]
    public string LastMonth { get; set; }
    [XmlAttribute("READONLY_CHECK")]
    public string ReadOnlyCheck { get; set; }
    /// <summary>
    /// The attribute name is used as the DMS field name without change, so the export key is
    /// "Dialog".
    /// </summary>
    [XmlAttribute("Dialog")]
    public string Dialog { get; set; }

    /// <summary>
    /// client/mandant-id may be missing in lawyer-document data, so we have to request it
    /// </summary>
    [XmlIgnore]
    [LawyerDocumentField("MANDANT_ID")]
    public string ClientId { get; set; }

    #endregion

  }   // end class LawyerDocument

  #endregion

}   // end namespace

/*
 * Holds one document found with a deleted client: its identifiers, its client data, and, for
 * archive documents, the cost centre, partner, order, case and staff values the cleanser copies
 * into the issue. Every property is get-only and set once by a constructor. The short constructor
 * fills only identifiers and client data and leaves the rest null. That is enough for any document
 * whose DdcName is not "I_ARCHIV", because the cleanser reads the other fields only in that case.
 */
namespace Torderel.PeldeRel.DQTool.PlugIn.DeletedMandantData.Business
{
  internal class DeletedMandantIssueItem
  {
    public string Xhdoc { get; }
    public int Xxsysid { get; }
    public string Uid { get; }
    /// <summary>
    /// Kept as an int; the cleanser turns it to text for the client field.
    /// </summary>
    public int ClientNumber { get; }
    public string ClientId { get; }
    public string ClientNotation { get; }
    public string ClientGroup { get; }
    public string KzlNlBez { get; }
    public string KzlNlId { get; }
    public string KzlNlNr { get; }
    public string KzlKstBez { get; }
    public string KzlKstId { get; }
    public string KzlKstNr { get; }
    public string KzlSgBez { get; }
    public string KzlSgId { get; }
    public string KzlSgNr { get; }
    public string KzlUntBez { get; }
    public string KzlUntId { get; }
    public string KzlUntNr { get; }
    public string RaPartner { get; }
    public string RaSb { get; }
    public string RaSbNr { get; }
    public string RaProjektNr { get; }
    public string AuftragAjNr { get; }
    public string AuftragBez { get; }
    public string RaAktenNr { get; }
    public string RaRubrum { get; }
    public string RaReferat { get; }
    public string RaAz { get; }
    public string RaAktenGuid { get; }
    public string PersonalNr { get; }
    public string PersonalName { get; }
    /// <summary>
    /// Passed on as the document number of the result the cleanser builds.
    /// </summary>
    public int DocumentNumber { get; }
    public string DdcName { get; }

    /// <summary>
    /// Parameter order does not follow property order: documentNumber and ddcName come right after
    /// clientNotation, and the cost centre group runs number, id, name, while the other groups run
    /// name, id, number. Callers must match this order, because all of these are strings and a swap
    /// still compiles.
    /// </summary>
    public DeletedMandantIssueItem(string xhdoc, int xxsysid, string uid, int clientNumber, string clientId, string clientNotation, int documentNumber,
      string ddcName, string clientGroup, string kzlNlBez, string kzlNlId, string kzlNlNr, string kzlKstNr, string kzlKstId, string kzlKstBez,
      string kzlSgBez, string kzlSgId, string kzlSgNr, string kzlUntBez, string kzlUntId, string kzlUntNr, string raPartner, string raSb,
      string raSbNr, string raProjektNr, string auftragAjNr, string auftragBez, string raAktenNr, string raRubrum, string raReferat, string raAz, string raAktenGuid,
      string personalNr, string personalName)
    {
      Xhdoc = xhdoc;
      Xxsysid = xxsysid;
      Uid = uid;
      ClientNumber = clientNumber;
      ClientId = clientId;
      ClientNotation = clientNotation;
      DocumentNumber = documentNumber;
      DdcName = ddcName;
      ClientGroup = clientGroup;
      KzlNlBez = kzlNlBez;
      KzlNlId = kzlNlId;
      KzlNlNr = kzlNlNr;
      KzlKstNr = kzlKstNr;
      KzlKstId = kzlKstId;
      KzlKstBez = kzlKstBez;
      KzlSgBez = kzlSgBez;
      KzlSgId = kzlSgId;
      KzlSgNr = kzlSgNr;
      KzlUntBez = kzlUntBez;
      KzlUntId = kzlUntId;
      KzlUntNr = kzlUntNr;
      RaPartner = raPartner;
      RaSb = raSb;
      RaSbNr = raSbNr;
      RaProjektNr = raProjektNr;
      AuftragAjNr = auftragAjNr;
      AuftragBez = auftragBez;
      RaAktenNr = raAktenNr;
      RaRubrum = raRubrum;
      RaReferat = raReferat;
      RaAz = raAz;
      RaAktenGuid = raAktenGuid;
      PersonalNr = personalNr;
      PersonalName = personalName;
    }

    /// <summary>
    /// Leaves every Kzl, Ra, Auftrag and Personal property null.
    /// </summary>
    public DeletedMandantIssueItem(string xhdoc, int xxsysid, string uid, int clientNumber, string clientId, string clientNotation, int documentNumber,
      string ddcName, string clientGroup)
    {
      Xhdoc = xhdoc;
      Xxsysid = xxsysid;
      Uid = uid;
      ClientNumber = clientNumber;
      ClientId = clientId;
      ClientNotation = clientNotation;
      DocumentNumber = documentNumber;
      DdcName = ddcName;
      ClientGroup = clientGroup;
    }
  }
}

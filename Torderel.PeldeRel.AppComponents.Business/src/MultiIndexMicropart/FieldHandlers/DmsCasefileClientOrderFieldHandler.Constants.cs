namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
  /// <summary>
  /// Constants used in this class.
  /// </summary>
  public sealed partial class DmsCasefileClientOrderFieldHandler
  {
    /// <summary>
    /// Project-wide constants
    /// </summary>
    private static class Constants
    {
      /// <summary>
      /// Client constants
      /// </summary>
      internal static class Client
      {
        /// <summary>
        /// Backend information for the new frontend dialog.
        /// <para>
        /// Technical information regarding the PhysicalName, the Backend and the DisplayName.
        /// </para>
        /// </summary>
        internal static class BackendInformation
        {
          /// <summary>
          /// The ClientId.
          /// </summary>
          internal const string Id = "MANDANT_ID";

          /// <summary>
          /// The ClientNumber.
          /// </summary>
          internal const string Number = "MANDANT_NR";

          /// <summary>
          /// The ClientName.
          /// </summary>
          internal const string Name = "MANDANT_BEZ";

          /// <summary>
          /// The ClientGroup.
          /// </summary>
          internal const string Group = "MANDANT_GRUPPE";
        }

        /// <summary>
        /// Table information for the new frontend dialog.
        /// <para>
        /// <strong>WICHTIG</strong>: It is necessary to use the exactly same names as defined in the multiindex-dialog-fields.xml.
        /// </para>
        /// </summary>
        internal static class TableInformation
        {
          /// <summary>
          /// The name of the search table for clients.
          /// </summary>
          internal const string TableName = "Client";

          /// <summary>
          /// The column name for the client number.
          /// </summary>
          internal const string NumberColumn = "Mandantennummer";

          /// <summary>
          /// The column name for the client name.
          /// </summary>
          internal const string NameColumn = "Mandantenbezeichnung";

          /// <summary>
          /// The column name for the clients group.
          /// </summary>
          internal const string GroupColumn = "Mandantengruppe";

          /// <summary>
          /// The column name for the client id.
          /// </summary>
          internal const string IdColumn = "Mandanten-Id";
        }
      }

      /// <summary>
      /// Order constants
      /// </summary>
      internal static class Order
      {
        /// <summary>
        /// Backend information for the new frontend dialog.
        /// <para>
        /// Technical information regarding the PhysicalName, the Backend and the DisplayName.
        /// </para>
        /// </summary>
        internal static class BackendInformation
        {
          /// <summary>
          /// The OrderNumber.
          /// </summary>
          internal const string Number = "AUFTRAG_AJ_NR";

          /// <summary>
          /// The OrderName.
          /// </summary>
          internal const string Name = "AUFTRAG_BEZ";
        }

        /// <summary>
        /// Table information for the new frontend dialog.
        /// <para>
        /// <strong>WICHTIG</strong>: It is necessary to use the exactly same names as defined in the multiindex-dialog-fields.xml.
        /// </para>
        /// </summary>
        internal static class TableInformation
        {
          /// <summary>
          /// The name of the search table for orders.
          /// </summary>
          internal const string TableName = "Order";

          /// <summary>
          /// The column name for the order number.
          /// </summary>
          internal const string NumberColumn = "Auftragsnummer";

          /// <summary>
          /// The column name for the order name.
          /// </summary>
          internal const string NameColumn = "Auftragsbezeichnung";
        }
      }

      /// <summary>
      /// Casefile constants
      /// </summary>
      internal static class Casefile
      {
        /// <summary>
        /// Backend information for the new frontend dialog.
        /// <para>
        /// Technical information regarding the PhysicalName, the Backend and the DisplayName.
        /// </para>
        /// </summary>
        internal static class BackendInformation
        {
          /// <summary>
          /// The CaseFileGuid.
          /// </summary>
          internal const string Guid = "RA_AKTEN_GUID";

          /// <summary>
          /// The CaseFileNumber.
          /// </summary>
          internal const string Number = "RA_AKTEN_NR";

          /// <summary>
          /// The CaseFileReferenceNumber.
          /// </summary>
          internal const string ReferenceNumber = "RA_AZ";

          /// <summary>
          /// The CaseFileDescription.
          /// </summary>
          internal const string Description = "RA_RUBRUM";

          /// <summary>
          /// The main clerk of the casefile.
          /// </summary>
          internal const string MainClerk = "RA_SB";

          /// <summary>
          /// The main clerk's number of the casefile.
          /// </summary>
          internal const string MainClerkNumber = "RA_SB_NR";

          /// <summary>
          /// The casefile's partner.
          /// </summary>
          internal const string Partner = "RA_PARTNER";

          /// <summary>
          /// The casefile's unit name.
          /// </summary>
          internal const string UnitName = "RA_REFERAT";

          /// <summary>
          /// The casefile's register number.
          /// </summary>
          internal const string RegisterNumber = "RA_REGISTER_NR";

          /// <summary>
          /// The casefile's project number.
          /// </summary>
          internal const string ProjectNumber = "RA_PROJEKT_NR";
        }

        /// <summary>
        /// Diplay information for the backend field names.
        /// </summary>
        internal static class DisplayNames
        {
          /// <summary>
          /// Display name for the main clerk.
          /// </summary>
          internal const string MainClerk = "Sachbearbeiter Name";

          /// <summary>
          /// Display name for the main clerk's number.
          /// </summary>
          internal const string MainClerkNumber = "Sachbearbeiter Nummer";

          /// <summary>
          /// Display name for the partner.
          /// </summary>
          internal const string Partner = "Partner";

          /// <summary>
          /// Display name for the unit name.
          /// </summary>
          internal const string UnitName = "Referat";

          /// <summary>
          /// Display name for the register number.
          /// </summary>
          internal const string RegisterNumber = "Registernummer";

          /// <summary>
          /// Display name for the project number.
          /// </summary>
          internal const string ProjectNumber = "Projektnummer";
        }

        /// <summary>
        /// Table information for the new frontend dialog.
        /// <para>
        /// <strong>WICHTIG</strong>: It is necessary to use the exactly same names as defined in the multiindex-dialog-fields.xml.
        /// </para>
        /// </summary>
        internal static class TableInformation
        {
          /// <summary>
          /// The name of the search table for casefiles.
          /// </summary>
          internal const string TableName = "Casefile";

          /// <summary>
          /// The column name for the casefile guid.
          /// </summary>
          internal const string GuidColumn = "Akten-Id";

          /// <summary>
          /// The column name for the casefile number.
          /// </summary>
          internal const string NumberColumn = "Aktennummer";

          /// <summary>
          /// The column name for the casefile reference number.
          /// </summary>
          internal const string ReferenceNumberColumn = "Aktenzeichen";

          /// <summary>
          /// The column name for the casefile name.
          /// </summary>
          internal const string DescriptionColumn = "Rubrum";
        }
      }

      /// <summary>
      /// Company constants
      /// </summary>
      internal static class Company
      {
        /// <summary>
        /// The PhysicalName for the CompanyId.
        /// </summary>
        internal const string CompanyId = "KZL_UNT_ID";

        /// <summary>
        /// The PhysicalName for the CompanyName.
        /// </summary>
        internal const string CompanyName = "KZL_UNTERNEHMEN_BEZ";

        /// <summary>
        /// The PhysicalName for the CompanyNumber.
        /// </summary>
        internal const string CompanyNumber = "KZL_UNT_NR";

        /// <summary>
        /// The PhysicalName for the BranchId.
        /// </summary>
        internal const string BranchId = "KZL_NL_ID";

        /// <summary>
        /// The PhysicalName for the BranchName.
        /// </summary>
        internal const string BranchName = "KZL_NL_BEZ";

        /// <summary>
        /// The PhysicalName for the BranchNumber.
        /// </summary>
        internal const string BranchNumber = "KZL_NL_NR";

        /// <summary>
        /// The PhysicalName for the SubjectGroupId.
        /// </summary>
        internal const string SubjectGroupId = "KZL_SG_ID";

        /// <summary>
        /// The PhysicalName for the SubjectGroupName.
        /// </summary>
        internal const string SubjectGroupName = "KZL_SACHGEBIET_BEZ";

        /// <summary>
        /// The PhysicalName for the SubjectGroupNumber.
        /// </summary>
        internal const string SubjectGroupNumber = "KZL_SG_NR";

        /// <summary>
        /// The PhysicalName for the CostCentreId.
        /// </summary>
        internal const string CostCentreId = "KZL_KST_ID";

        /// <summary>
        /// The PhysicalName for the CostCentreName.
        /// </summary>
        internal const string CostCentreName = "KZL_KST_BEZ";

        /// <summary>
        /// The PhysicalName for the CostCentreNumber.
        /// </summary>
        internal const string CostCentreNumber = "KZL_KST_NR";
      }

      /// <summary>
      /// Company display names
      /// </summary>
      internal static class CompanyDisplayNames
      {
        /// <summary>
        /// The display name for the CostCentreId.
        /// </summary>
        internal const string CostCentreId = "Kostenstellen-Id";

        /// <summary>
        /// The display name for the CostCentreName.
        /// </summary>
        internal const string CostCentreName = "Kostenstelle";

        /// <summary>
        /// The display name for the CostCentreNumber.
        /// </summary>
        internal const string CostCentreNumber = "Kostenstellennummer";

        /// <summary>
        /// The display name for the BranchId.
        /// </summary>
        internal const string BranchId = "Niederlassung-Id";

        /// <summary>
        /// The display name for the BranchName.
        /// </summary>
        internal const string BranchName = "Niederlassung";

        /// <summary>
        /// The display name for the BranchNumber.
        /// </summary>
        internal const string BranchNumber = "Niederlassungsnummer";

        /// <summary>
        /// The display name for the SubjectGroupId.
        /// </summary>
        internal const string SubjectGroupId = "Sachgebiet-Id";

        /// <summary>
        /// The display name for the SubjectGroupName.
        /// </summary>
        internal const string SubjectGroupName = "Sachgebiet";

        /// <summary>
        /// The display name for the SubjectGroupNumber.
        /// </summary>
        internal const string SubjectGroupNumber = "Sachgebietnummer";

        /// <summary>
        /// The display name for the CompanyId.
        /// </summary>
        internal const string CompanyId = "Unternehmen-Id";

        /// <summary>
        /// The display name for the CompanyNumber.
        /// </summary>
        internal const string CompanyNumber = "Unternehmensnummer";

        /// <summary>
        /// The display name for the CompanyName.
        /// </summary>
        internal const string CompanyName = "Unternehmen";
      }
    }
  }
}

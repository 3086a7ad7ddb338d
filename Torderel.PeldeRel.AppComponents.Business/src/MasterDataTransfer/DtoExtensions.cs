/*
 * Builds display names for master-data items. Each overload loads a type-specific format string
 * from the resource set "Torderel.PeldeRel.AppComponents.Resources" through the resource data
 * manager and inserts one identifying value into it. All overloads check in the same order: a null
 * item, or an item lacking the value it needs, and then a null manager each return string.Empty,
 * so callers never receive null. Company, client and case file prefer their number and fall back
 * to the Guid. Unit and document types use Number, and inbound and outbound types use Name.
 * string.Format is called without a format provider, so the current culture applies.
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.Framework.ResourceDataModel;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    /// <summary>
    /// All overloads share the name GetBez, so the compiler picks one by the static interface type
    /// of the receiver. A value typed only as a shared base interface would not reach these
    /// overloads.
    /// </summary>
    internal static class DtoExtensions
    {
        /// <summary>
        /// Gets the formated item name for a company
        /// </summary>
        /// <param name="company">The company.</param>
        /// <param name="resourceDataManager">The resource data manager.</param>
        /// <returns>The formated item name for a company</returns>
        public static string GetBez(this ICompany company, IResourceDataManager resourceDataManager)
        {
            if (company == null)
            {
                return string.Empty;
            }

            if (resourceDataManager == null)
            {
                return string.Empty;
            }

            // The format string is expected to have a {0} placeholder for the identifier. A format
            // without one returns the resource text unchanged for every company.
            var frmtString = resourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleCompany", "Torderel.PeldeRel.AppComponents.Resources");

            // Whitespace counts as blank. Number "10042" is inserted as is, while Number "   "
            // falls through to the Guid below.
            if (!string.IsNullOrWhiteSpace(company.Number))
            {
                return string.Format(frmtString, company.Number);
            }

            // There is no further fallback: if the Guid is also empty or null, the format is
            // applied to that empty value.
            return string.Format(frmtString, company.Guid);
        }

        /// <summary>
        /// Gets the formated item name for a client
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="resourceDataManager">The resource data manager.</param>
        /// <returns>The formated item name for a client</returns>
        public static string GetBez(this IClient client, IResourceDataManager resourceDataManager)
        {
            if (client == null)
            {
                return string.Empty;
            }

            if (resourceDataManager == null)
            {
                return string.Empty;
            }

            var frmtString = resourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleClient", "Torderel.PeldeRel.AppComponents.Resources");

            // Same choice as for a company: a non-blank client number wins, otherwise the Guid is
            // inserted.
            if (!string.IsNullOrWhiteSpace(client.Number))
            {
                return string.Format(frmtString, client.Number);
            }

            return string.Format(frmtString, client.Guid);
        }

        /// <summary>
        /// Gets the formated item name for a case file
        /// </summary>
        /// <param name="caseFile">The case file.</param>
        /// <param name="resourceDataManager">The resource data manager.</param>
        /// <returns>The formated item name for a case file</returns>
        public static string GetBez(this ICaseFile caseFile, IResourceDataManager resourceDataManager)
        {
            if (caseFile == null || caseFile.CaseFileReference == null)
            {
                return string.Empty;
            }

            if (resourceDataManager == null)
            {
                return string.Empty;
            }

            var frmtString = resourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleCaseFile", "Torderel.PeldeRel.AppComponents.Resources");

            // A case file without a reference has already returned string.Empty above, so
            // CaseFileReference is set here.
            if (!string.IsNullOrWhiteSpace(caseFile.CaseFileReference.Number))
            {
                return string.Format(frmtString, caseFile.CaseFileReference.Number);
            }

            // The Guid is used only when the reference number is empty or whitespace.
            return string.Format(frmtString, caseFile.Guid);
        }

        /// <summary>
        /// Gets the formated item name for a unit.
        /// </summary>
        /// <param name="dto">a logical unit.</param>
        /// <param name="resourceDataManager">The resource data manager.</param>
        /// <returns>The formated item name for a unit.</returns>
        public static string GetBez(this IUnit dto, IResourceDataManager resourceDataManager)
        {
            // A negative unit number counts as no unit and gives string.Empty. Zero passes the
            // check, so Number 0 is formatted like any other number.
            if (dto == null || dto.Number < 0)
            {
                return string.Empty;
            }

            if (resourceDataManager == null)
            {
                return string.Empty;
            }

            // Unlike company, client and case file, a unit has no fallback value: only Number is
            // ever inserted.
            var frmtString = resourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleUnit", "Torderel.PeldeRel.AppComponents.Resources");
            return string.Format(frmtString, dto.Number);
        }

        /// <summary>
        /// Gets the formated item name for an inbound document type.
        /// </summary>
        /// <param name="dto">an inbound document type.</param>
        /// <param name="resourceDataManager">The resource data manager.</param>
        /// <returns>The formated item name for an inbound document type.</returns>
        public static string GetBez(this IInboundDocumentType dto, IResourceDataManager resourceDataManager)
        {
            // No range check on Number here, unlike the unit overload. Any value, negatives
            // included, is inserted into the format.
            if (dto == null)
            {
                return string.Empty;
            }

            if (resourceDataManager == null)
            {
                return string.Empty;
            }

            var frmtString = resourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleInboundDocumentType", "Torderel.PeldeRel.AppComponents.Resources");
            return string.Format(frmtString, dto.Number);
        }

        /// <summary>
        /// Gets the formated item name for an inbound type.
        /// </summary>
        /// <param name="dto">an inbound type</param>
        /// <param name="resourceDataManager">The resource data manager.</param>
        /// <returns>The formated item name for an inbound type.</returns>
        public static string GetBez(this IInboundType dto, IResourceDataManager resourceDataManager)
        {
            // A blank name gives string.Empty, just as a null item does. The Name is therefore
            // always non-blank when it reaches the format.
            if (dto == null || string.IsNullOrWhiteSpace(dto.Name))
            {
                return string.Empty;
            }

            if (resourceDataManager == null)
            {
                return string.Empty;
            }

            var frmtString = resourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleInboundType", "Torderel.PeldeRel.AppComponents.Resources");
            return string.Format(frmtString, dto.Name);
        }

        /// <summary>
        /// Gets the formated item name for an outbound document type.
        /// </summary>
        /// <param name="dto">an outbound document type.</param>
        /// <param name="resourceDataManager">The resource data manager.</param>
        /// <returns>The formated item name for an outbound document type.</returns>
        public static string GetBez(this IOutboundDocumentType dto, IResourceDataManager resourceDataManager)
        {
            // As with the inbound document type, Number is formatted without any range check.
            if (dto == null)
            {
                return string.Empty;
            }

            if (resourceDataManager == null)
            {
                return string.Empty;
            }

            var frmtString = resourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleOutboundDocumentType", "Torderel.PeldeRel.AppComponents.Resources");
            return string.Format(frmtString, dto.Number);
        }

        /// <summary>
        /// Gets the formated item name for an outbound type.
        /// </summary>
        /// <param name="dto">an outbound type</param>
        /// <param name="resourceDataManager">The resource data manager.</param>
        /// <returns>The formated item name for an outbound type.</returns>
        public static string GetBez(this IOutboundType dto, IResourceDataManager resourceDataManager)
        {
            // An outbound type with an empty or whitespace Name gives string.Empty before the
            // resource is ever looked up.
            if (dto == null || string.IsNullOrWhiteSpace(dto.Name))
            {
                return string.Empty;
            }

            if (resourceDataManager == null)
            {
                return string.Empty;
            }

            var frmtString = resourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleOutboundType", "Torderel.PeldeRel.AppComponents.Resources");
            return string.Format(frmtString, dto.Name);
        }
    }
}

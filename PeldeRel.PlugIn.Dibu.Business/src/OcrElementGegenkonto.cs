/*
 * Supplies one element that merges the BU key, the GegenKonto and the GpName into a single display
 * string. The element has a value only when a GegenKonto entry exists, and confidence and position
 * keep the base defaults.
 */
using System.Collections.Generic;
using System.Text;

using Torderel.Framework.Diagnostics;
using Torderel.Framework.ResourceDataModel;

namespace PeldeRel.PlugIn.Dibu.Business
{
    /// <summary>
    /// Provides data and infos of the detected BuSchluessel/GPName/Gegenkonto of a voucher combined.
    /// </summary>
    public class OcrElementGegenkonto : OcrElement
    {
        /// <summary>
        /// Initializes a new instance of OcrElementGegenkonto.
        /// </summary>
        /// <param name="voucherInfo">Contains data which describes the voucher this <see cref="OcrElement"/> is located in.</param>
        /// <param name="resourceDataManager">Provides access to ressources.</param>
        public OcrElementGegenkonto(VoucherInfo voucherInfo, IResourceDataManager resourceDataManager)
            : base(voucherInfo, resourceDataManager)
        {
        }

        /// <inheritdoc />
        protected override VoucherKeyword GetPrimaryKeyword(VoucherInfo voucherInfo)
        {
            IEnumerable<VoucherKeyword> keywordsToFind = new[] { VoucherKeyword.GegenKonto };

            return FindFirstKeyword(voucherInfo, keywordsToFind);
        }

        /// <inheritdoc />
        protected override string CreateValue(VoucherInfo voucherInfo)
        {
            Guard.ArgumentNotNull(voucherInfo, "voucherInfo");

            VoucherKeyword primaryKeyword = this.GetPrimaryKeyword(voucherInfo);

            // Without a GegenKonto key the element is empty, even if BU or GpName exist.
            if (primaryKeyword == VoucherKeyword.None)
            {
                return null;
            }

            // GetText yields an empty string for a missing key, never null, so the IsNullOrEmpty
            // checks below decide which parts appear.
            string buSchluessel = voucherInfo.GetText(VoucherKeyword.BuSchluessel);
            string gegenkonto = voucherInfo.GetText(VoucherKeyword.GegenKonto);
            string gpName = voucherInfo.GetText(VoucherKeyword.GeschaeftspartnerName);
            return CombineValue(buSchluessel, gegenkonto, gpName);
        }

        /// <summary>
        /// Example: BU "9", GegenKonto "70000" and GpName "Partner" give "9 70000" followed by CRLF
        /// and "Partner". An empty BU drops the prefix and its space, and an empty GpName drops the
        /// line break.
        /// </summary>
        private static string CombineValue(string buSchluessel, string gegenkonto, string gpName)
        {
            var stringBuilder = new StringBuilder();
            if (!string.IsNullOrEmpty(buSchluessel))
            {
                stringBuilder.Append(buSchluessel + " ");
            }

            // Appended without a check. A GegenKonto key present with empty text leaves only the
            // BU prefix and the name line.
            stringBuilder.Append(gegenkonto);

            if (!string.IsNullOrEmpty(gpName))
            {
                stringBuilder.Append("\r\n" + gpName);
            }

            return stringBuilder.ToString();
        }

        /// <inheritdoc />
        protected override string CreateHeader(VoucherInfo voucherInfo)
        {
            return this.GetHeaderResource("PeldeRel.PlugIn.Dibu.OcrElementHeaders.BuGegenkonto");
        }
    }
}

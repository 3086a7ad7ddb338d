/*
 * Supplies the Kost1 element from that single entry. Value, confidence OK and a null position all
 * come from the base class.
 */
using System.Collections.Generic;

using Torderel.Framework.ResourceDataModel;

namespace PeldeRel.PlugIn.Dibu.Business
{
    /// <summary>
    /// Provides data and infos of the detected cost1 of a voucher.
    /// </summary>
    public class OcrElementKost1 : OcrElement
    {
        /// <summary>
        /// Initializes a new instance of OcrElementKost1.
        /// </summary>
        /// <param name="voucherInfo">Contains data which describes the voucher this <see cref="OcrElement"/> is located in.</param>
        /// <param name="resourceDataManager">Provides access to ressources.</param>
        public OcrElementKost1(VoucherInfo voucherInfo, IResourceDataManager resourceDataManager)
            : base(voucherInfo, resourceDataManager)
        {
        }

        /// <inheritdoc />
        protected override VoucherKeyword GetPrimaryKeyword(VoucherInfo voucherInfo)
        {
            // No fallback keyword. A missing Kost1 makes Value null and IsEmpty true, while a
            // present empty entry gives an empty, non-null value.
            IEnumerable<VoucherKeyword> keywordsToFind = new[] { VoucherKeyword.Kost1 };

            return FindFirstKeyword(voucherInfo, keywordsToFind);
        }

        /// <inheritdoc />
        protected override string CreateHeader(VoucherInfo voucherInfo)
        {
            return this.GetHeaderResource("PeldeRel.PlugIn.Dibu.OcrElementHeaders.Kost1");
        }
    }
}

/*
 * Supplies the account element from the Konto entry alone, with the base defaults: stored text as
 * value, confidence OK and no position.
 */
using System.Collections.Generic;

using Torderel.Framework.ResourceDataModel;

namespace PeldeRel.PlugIn.Dibu.Business
{
    /// <summary>
    /// Provides data and infos of the detected account of a voucher.
    /// </summary>
    public class OcrElementKonto : OcrElement
    {
        /// <summary>
        /// Initializes a new instance of OcrElementKonto.
        /// </summary>
        /// <param name="voucherInfo">Contains data which describes the voucher this <see cref="OcrElement"/> is located in.</param>
        /// <param name="resourceDataManager">Provides access to ressources.</param>
        public OcrElementKonto(VoucherInfo voucherInfo, IResourceDataManager resourceDataManager)
            : base(voucherInfo, resourceDataManager)
        {
        }

        /// <inheritdoc />
        protected override VoucherKeyword GetPrimaryKeyword(VoucherInfo voucherInfo)
        {
            // With Konto absent, Value is null and IsEmpty is true. A present but empty Konto
            // yields an empty string instead, so the element is not empty.
            IEnumerable<VoucherKeyword> keywordsToFind = new[] { VoucherKeyword.Konto };

            return FindFirstKeyword(voucherInfo, keywordsToFind);
        }

        /// <inheritdoc />
        protected override string CreateHeader(VoucherInfo voucherInfo)
        {
            return this.GetHeaderResource("PeldeRel.PlugIn.Dibu.OcrElementHeaders.Konto");
        }
    }
}

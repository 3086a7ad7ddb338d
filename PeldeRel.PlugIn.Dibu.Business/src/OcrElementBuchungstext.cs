/*
 * Supplies the booking text element from the BuText entry alone, using the base defaults: the
 * value as stored, confidence OK and no position.
 */
using System.Collections.Generic;

using Torderel.Framework.ResourceDataModel;

namespace PeldeRel.PlugIn.Dibu.Business
{
    /// <summary>
    /// Provides data and infos of the detected booking text of a voucher.
    /// </summary>
    public class OcrElementBuchungstext : OcrElement
    {
        /// <summary>
        /// Initializes a new instance of OcrElementBuchungstext.
        /// </summary>
        /// <param name="voucherInfo">Contains data which describes the voucher this <see cref="OcrElement"/> is located in.</param>
        /// <param name="resourceDataManager">Provides access to ressources.</param>
        public OcrElementBuchungstext(VoucherInfo voucherInfo, IResourceDataManager resourceDataManager)
            : base(voucherInfo, resourceDataManager)
        {
        }

        /// <inheritdoc />
        protected override VoucherKeyword GetPrimaryKeyword(VoucherInfo voucherInfo)
        {
            // A single keyword means there is no unsafe fallback. When BuText is absent, Value is
            // null and the element is IsEmpty, while a present but empty BuText gives an empty
            // string.
            IEnumerable<VoucherKeyword> keywordsToFind = new[] { VoucherKeyword.Buchungstext };

            return FindFirstKeyword(voucherInfo, keywordsToFind);
        }

        /// <inheritdoc />
        protected override string CreateHeader(VoucherInfo voucherInfo)
        {
            return this.GetHeaderResource("PeldeRel.PlugIn.Dibu.OcrElementHeaders.Buchungstext");
        }
    }
}

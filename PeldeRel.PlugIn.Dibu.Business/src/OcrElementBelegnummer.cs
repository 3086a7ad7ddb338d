/*
 * Supplies the voucher number element. Its value comes from BelegNr, falling back to the unsafe
 * BelegNr? entry, with a fixed header and the position read from PosBelegNr.
 */
using System.Collections.Generic;

using Torderel.Framework.Diagnostics;
using Torderel.Framework.ResourceDataModel;

namespace PeldeRel.PlugIn.Dibu.Business
{
    /// <summary>
    /// Provides data and infos of the detected belegnummer of a voucher.
    /// </summary>
    public class OcrElementBelegnummer : OcrElement
    {
        /// <summary>
        /// Initializes a new instance of OcrElementBelegnummer.
        /// </summary>
        /// <param name="voucherInfo">Contains data which describes the voucher this <see cref="OcrElement"/> is located in.</param>
        /// <param name="resourceDataManager">Provides access to ressources.</param>
        public OcrElementBelegnummer(VoucherInfo voucherInfo, IResourceDataManager resourceDataManager)
            : base(voucherInfo, resourceDataManager)
        {
        }

        /// <inheritdoc />
        protected override VoucherKeyword GetPrimaryKeyword(VoucherInfo voucherInfo)
        {
            // The confirmed number is listed first, so it is used whenever its key exists, even if
            // the unsafe key exists too.
            IEnumerable<VoucherKeyword> keywordsToFind = new[] { VoucherKeyword.Belegnummer, VoucherKeyword.BelegnummerUnsafe };

            return FindFirstKeyword(voucherInfo, keywordsToFind);
        }

        /// <inheritdoc />
        protected override string CreateHeader(VoucherInfo voucherInfo)
        {
            return this.GetHeaderResource("PeldeRel.PlugIn.Dibu.OcrElementHeaders.Belegnummer");
        }

        /// <inheritdoc />
        protected override OcrConfidence CreateConfidence(VoucherInfo voucherInfo)
        {
            VoucherKeyword primaryKeyword = this.GetPrimaryKeyword(voucherInfo);
            // High only when the confirmed keyword supplied the value. The unsafe keyword, or
            // neither keyword (None), gives Low.
            bool isUnsafeKeyword = primaryKeyword != VoucherKeyword.Belegnummer;
            return isUnsafeKeyword ? OcrConfidence.Low : OcrConfidence.High;
        }

        /// <inheritdoc />
        protected override ViewerPosition CreatePosition(VoucherInfo voucherInfo)
        {
            Guard.ArgumentNotNull(voucherInfo, "voucherInfo");

            // Independent of which number keyword was chosen. Text that is not exactly one group
            // of five semicolon-separated numbers gives null.
            return voucherInfo.TryGetValue(VoucherKeyword.PositionBelegnummer, out ViewerPosition position) ? position : null;
        }
    }
}

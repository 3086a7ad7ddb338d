/*
 * Supplies the voucher date element. Its value comes from BelegDatum, or else from the unsafe
 * BelegDatum? entry, with a fixed header and the position stored under PosBelegDatum.
 */
using System.Collections.Generic;

using Torderel.Framework.Diagnostics;
using Torderel.Framework.ResourceDataModel;

namespace PeldeRel.PlugIn.Dibu.Business
{
    /// <summary>
    /// Provides data and infos of the detected date of a voucher.
    /// </summary>
    public class OcrElementBelegdatum : OcrElement
    {
        /// <summary>
        /// Initializes a new instance of OcrElementBelegdatum.
        /// </summary>
        /// <param name="voucherInfo">Contains data which describes the voucher this <see cref="OcrElement"/> is located in.</param>
        /// <param name="resourceDataManager">Provides access to ressources.</param>
        public OcrElementBelegdatum(VoucherInfo voucherInfo, IResourceDataManager resourceDataManager)
            : base(voucherInfo, resourceDataManager)
        {
        }

        /// <inheritdoc />
        protected override VoucherKeyword GetPrimaryKeyword(VoucherInfo voucherInfo)
        {
            // Order matters: the confirmed date wins over the unsafe one when both are present.
            IEnumerable<VoucherKeyword> keywordsToFind = new[] { VoucherKeyword.Belegdatum, VoucherKeyword.BelegdatumUnsafe };

            return FindFirstKeyword(voucherInfo, keywordsToFind);
        }

        /// <inheritdoc />
        protected override string CreateHeader(VoucherInfo voucherInfo)
        {
            return this.GetHeaderResource("PeldeRel.PlugIn.Dibu.OcrElementHeaders.Belegdatum");
        }

        /// <inheritdoc />
        protected override OcrConfidence CreateConfidence(VoucherInfo voucherInfo)
        {
            VoucherKeyword primaryKeyword = this.GetPrimaryKeyword(voucherInfo);
            // Anything but the confirmed keyword rates Low, including the case where neither is
            // present. Example: only BelegdatumUnsafe present gives Low, while Belegdatum present
            // gives High.
            bool isUnsafeKeyword = primaryKeyword != VoucherKeyword.Belegdatum;
            return isUnsafeKeyword ? OcrConfidence.Low : OcrConfidence.High;
        }

        /// <inheritdoc />
        protected override ViewerPosition CreatePosition(VoucherInfo voucherInfo)
        {
            Guard.ArgumentNotNull(voucherInfo, "voucherInfo");

            // The position comes from its own keyword, whichever date keyword supplied the value.
            // Missing or unparsable position text gives null.
            return voucherInfo.TryGetValue(VoucherKeyword.PositionBelegdatum, out ViewerPosition position) ? position : null;
        }
    }
}

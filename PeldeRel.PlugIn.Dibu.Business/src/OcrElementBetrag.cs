/*
 * Supplies the gross amount element. Its value is the text of BetragBrutto or its unsafe variant
 * with the SollHabenKennzeichen text appended. The header switches for the GE and GA Belegtyp
 * values, the confidence depends on which amount keyword was used, and the position comes from
 * PosBetragBrutto.
 */
using System.Collections.Generic;

using Torderel.Framework.Diagnostics;
using Torderel.Framework.ResourceDataModel;

namespace PeldeRel.PlugIn.Dibu.Business
{
    /// <summary>
    /// Provides data and infos of the detected total value of a voucher combined with the detected debitor/creditor.
    /// </summary>
    public class OcrElementBetrag : OcrElement
    {
        /// <summary>
        /// Defines the detection type of a voucher as a credit for the receiving party of a service/product that is based on an incoming invoice.
        /// </summary>
        private const string BelegtypGutschriftEingang = "GE";

        /// <summary>
        /// Defines the detection type of a voucher as a credit for the issuing party of a service/product that is based on an outgoing invoice.
        /// </summary>
        private const string BelegtypGutschriftAusgang = "GA";

        /// <summary>
        /// Initializes a new instance of OcrElementBetrag.
        /// </summary>
        /// <param name="voucherInfo">Contains data which describes the voucher this <see cref="OcrElement"/> is located in.</param>
        /// <param name="resourceDataManager">Provides access to ressources.</param>
        public OcrElementBetrag(VoucherInfo voucherInfo, IResourceDataManager resourceDataManager)
            : base(voucherInfo, resourceDataManager)
        {
        }

        /// <inheritdoc />
        protected override string CreateHeader(VoucherInfo voucherInfo)
        {
            bool isGutschrift = IsGutschrift(voucherInfo);
            string id = isGutschrift ?
                "PeldeRel.PlugIn.Dibu.OcrElementHeaders.BetragGutschrift" :
                "PeldeRel.PlugIn.Dibu.OcrElementHeaders.Betrag";
            return this.GetHeaderResource(id);
        }

        internal static bool IsGutschrift(VoucherInfo voucherInfo)
        {
            // True only for exact, case-sensitive matches of "GE" or "GA". A missing or empty
            // Belegtyp gives false, so the plain header is used.
            return voucherInfo.TryGetValue(VoucherKeyword.Belegtyp, out string belegtyp) && (belegtyp == BelegtypGutschriftEingang || belegtyp == BelegtypGutschriftAusgang);
        }

        /// <inheritdoc />
        protected override VoucherKeyword GetPrimaryKeyword(VoucherInfo voucherInfo)
        {
            // The confirmed amount wins over the unsafe one when both exist.
            IEnumerable<VoucherKeyword> keywordsToFind = new[] { VoucherKeyword.BetragBrutto, VoucherKeyword.BetragBruttoUnsafe };

            return FindFirstKeyword(voucherInfo, keywordsToFind);
        }

        /// <inheritdoc />
        protected override string CreateValue(VoucherInfo voucherInfo)
        {
            Guard.ArgumentNotNull(voucherInfo, "voucherInfo");

            VoucherKeyword primaryKeyword = this.GetPrimaryKeyword(voucherInfo);

            // Returning null here keeps the SollHabenKennzeichen from forming a value on its own
            // and leaves the element IsEmpty.
            if (primaryKeyword == VoucherKeyword.None)
            {
                return null;
            }

            string betrag = voucherInfo.GetText(primaryKeyword);
            string sollHabenKennzeichen = voucherInfo.GetText(VoucherKeyword.SollHabenKennzeichen);
            if (!string.IsNullOrEmpty(sollHabenKennzeichen))
            {
                // Example: amount text "119,00" and SollHabenKennzeichen "H" give "119,00 H". With
                // no mark the amount stays as it is, and an empty amount with a mark gives " H".
                betrag += " " + sollHabenKennzeichen;
            }

            return betrag;
        }

        /// <inheritdoc />
        protected override OcrConfidence CreateConfidence(VoucherInfo voucherInfo)
        {
            VoucherKeyword primaryKeyword = this.GetPrimaryKeyword(voucherInfo);
            // None, as when neither amount keyword is present, also rates Low.
            bool isUnsafeKeyword = primaryKeyword != VoucherKeyword.BetragBrutto;
            return isUnsafeKeyword ?  OcrConfidence.Low : OcrConfidence.High;
        }

        /// <inheritdoc />
        protected override ViewerPosition CreatePosition(VoucherInfo voucherInfo)
        {
            Guard.ArgumentNotNull(voucherInfo, "voucherInfo");

            // Read from PosBetragBrutto whichever amount keyword supplied the value. A missing or
            // malformed entry gives null.
            return voucherInfo.TryGetValue(VoucherKeyword.PositionBetragBrutto, out ViewerPosition position) ? position : null;
        }
    }
}

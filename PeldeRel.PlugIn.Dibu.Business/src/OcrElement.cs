/*
 * Base for one recognised voucher field shown to the user, made of a header text, a value text, a
 * confidence and a page position. Each of these is computed from a shared VoucherInfo on first
 * access and then kept. Subclasses give their keyword order in GetPrimaryKeyword and their header
 * in CreateHeader. The default CreateValue reads the text of the chosen keyword, confidence
 * defaults to OK and position defaults to null. IsEmpty is true exactly when Value is null, which
 * the default CreateValue yields only when no listed keyword is present.
 */
using System.Collections.Generic;
using System.Linq;

using Torderel.Framework.Diagnostics;
using Torderel.Framework.ResourceDataModel;

namespace PeldeRel.PlugIn.Dibu.Business
{
    /// <summary>
    /// Abstraction of an OCR result.
    /// </summary>
    public abstract class OcrElement : IOcrElement
    {
        /// <summary>
        /// Held by reference and read lazily. A later Parse on this same VoucherInfo changes
        /// results not yet computed, but not those already cached.
        /// </summary>
        private readonly VoucherInfo theVoucherInfo;
        private readonly IResourceDataManager resourceDataManager;

        /// <summary>
        /// Cache fields filled by the properties below. Header, Value and Position use ??, so a
        /// null result is not cached and is recomputed on each access.
        /// </summary>
        private string theHeader;
        private string theValue;
        private OcrConfidence theConfidence;
        private ViewerPosition thePosition;

        /// <summary>
        /// Finds the <see cref="VoucherKeyword"/> which primarily represents this <see cref="OcrElement"/>.
        /// </summary>
        /// <param name="voucherInfo">Contains data which describes the voucher this <see cref="OcrElement"/> is located in.</param>
        /// <returns>The <see cref="VoucherKeyword"/> which primarily represents this <see cref="OcrElement"/>.</returns>
        protected abstract VoucherKeyword GetPrimaryKeyword(VoucherInfo voucherInfo);

        /// <summary>
        /// Create the header for a specific <see cref="OcrElement"/>.
        /// </summary>
        /// <param name="voucherInfo">Contains data which describes the voucher this <see cref="OcrElement"/> is located in.</param>
        /// <returns>The header text for a specific <see cref="OcrElement"/>.</returns>
        protected abstract string CreateHeader(VoucherInfo voucherInfo);

        /// <summary>
        /// Initializes a new instance of <see cref="OcrElement"/>.
        /// </summary>
        /// <param name="voucherInfo">Contains data which describes the voucher this <see cref="OcrElement"/> is located in.</param>
        /// <param name="resourceDataManager">Provides access to ressources.</param>
        protected OcrElement(VoucherInfo voucherInfo, IResourceDataManager resourceDataManager)
        {
            // There is no null check here, so a null voucherInfo only reaches the Create methods
            // on first property access.
            this.theVoucherInfo = voucherInfo;
            this.resourceDataManager = resourceDataManager;
        }

        /// <inheritdoc />
        public bool IsEmpty => this.Value == null;

        /// <summary>
        /// Gets the resource texts from located on the PeldeRel.PlugIn.Dibu.Resources resource.
        /// </summary>
        /// <param name="id">The resource id.</param>
        /// <returns>The text for the passed resource id.</returns>
        protected string GetHeaderResource(string id)
        {
            // The resource set name is fixed, so the header ids of every subclass are looked up in
            // the same set.
            return this.resourceDataManager.Get<string>(id, "PeldeRel.PlugIn.Dibu.Resources");
        }

        /// <summary>
        /// Finds a keyword. The first found keyword of the list <paramref name="keywordsToFind"/> with a value will be returned.
        /// </summary>
        /// <param name="voucherInfo">All voucher keywords and their values.</param>
        /// <param name="keywordsToFind">The keywords to find in the others. Use the first to prioritize a keyword over the others.</param>
        /// <returns>The found <see cref="VoucherKeyword"/> or <see cref="VoucherKeyword.None"/> if not found.</returns>
        protected static VoucherKeyword FindFirstKeyword(VoucherInfo voucherInfo, IEnumerable<VoucherKeyword> keywordsToFind)
        {
            // A keyword counts as found when its key is present in the VoucherInfo, even if its
            // stored text is empty. With none present the result is default(VoucherKeyword).
            // Example: order {Belegdatum, BelegdatumUnsafe} with only the unsafe key present
            // yields BelegdatumUnsafe.
            return keywordsToFind.FirstOrDefault(voucherInfo.ExistsKeyword);
        }

        /// <summary>
        /// Create the value for a specific <see cref="OcrElement"/>.
        /// </summary>
        /// <param name="voucherInfo">Contains data which describes the voucher this <see cref="OcrElement"/> is located in.</param>
        /// <returns>The value text for a specific <see cref="OcrElement"/>.</returns>
        protected virtual string CreateValue(VoucherInfo voucherInfo)
        {
            Guard.ArgumentNotNull(voucherInfo, "voucherInfo");

            VoucherKeyword primaryKeyword = this.GetPrimaryKeyword(voucherInfo);

            // A present keyword with empty text yields an empty string, not null, so such an
            // element is not IsEmpty.
            return primaryKeyword != VoucherKeyword.None ? voucherInfo.GetText(primaryKeyword) : null;
        }

        /// <summary>
        /// Create the confidence for a specific <see cref="OcrElement"/>.
        /// </summary>
        /// <param name="voucherInfo">Contains data which describes the voucher this <see cref="OcrElement"/> is located in.</param>
        /// <returns>A value which indicates the confidence of the data of the <see cref="OcrElement"/>.</returns>
        /// <remarks>If a implementation is not able to derive a confidence from the provided <see cref="VoucherInfo"/>,
        /// <see cref="OcrConfidence.OK"/> should be returned. This prevents the UI from prominently highlighting the missing confidence.</remarks>
        protected virtual OcrConfidence CreateConfidence(VoucherInfo voucherInfo)
        {
            return OcrConfidence.OK;
        }

        /// <summary>
        /// Create the position for a specific <see cref="OcrElement"/>.
        /// </summary>
        /// <param name="voucherInfo">Contains data which describes the voucher this <see cref="OcrElement"/> is located in.</param>
        /// <returns>An instance of <see cref="ViewerPosition"/> describing the location in the file.</returns>
        protected virtual ViewerPosition CreatePosition(VoucherInfo voucherInfo)
        {
            return null;
        }

        /// <inheritdoc />
        public string Header => this.theHeader ?? (this.theHeader = this.CreateHeader(this.theVoucherInfo));

        /// <inheritdoc />
        public string Value => this.theValue ?? (this.theValue = this.CreateValue(this.theVoucherInfo));

        /// <inheritdoc />
        public OcrConfidence Confidence
        {
            get
            {
                // The default enum value serves as the not-yet-computed marker. If
                // CreateConfidence returns that value, it is not kept and CreateConfidence runs
                // again on every read.
                if (this.theConfidence == default(OcrConfidence))
                {
                    this.theConfidence = this.CreateConfidence(this.theVoucherInfo);
                }

                return this.theConfidence;
            }
        }

        /// <inheritdoc />
        public ViewerPosition Position => this.thePosition ?? (this.thePosition = this.CreatePosition(this.theVoucherInfo));
    }
}

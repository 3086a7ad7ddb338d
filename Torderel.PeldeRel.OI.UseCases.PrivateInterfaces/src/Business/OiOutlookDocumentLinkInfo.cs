/*
 * Adds the file path to a link. ToString gives "file-fullName = C:\a.msg | name | addr | tip".
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public sealed class OiOutlookDocumentLinkInfo : OiDocumentLinkInfo {
        public string FullFileName { get; set; }

        public override string ToString() {
            return "file-fullName = " + FullFileName + " | " + base.ToString();
        }
    }
}

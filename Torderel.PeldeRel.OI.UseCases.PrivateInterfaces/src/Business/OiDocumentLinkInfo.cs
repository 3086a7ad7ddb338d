/*
 * Holds a link's display name, address and tooltip. ToString joins them with " | ", and a null
 * part shows as empty.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public class OiDocumentLinkInfo {
        public string DisplayName { get; set; }
        public string Address { get; set; }
        public string ToolTipText { get; set; }

        public override string ToString() => DisplayName + " | " + Address + " | " + ToolTipText;
    }
}

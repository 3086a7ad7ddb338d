/*
 * Records which sub-document was picked, its parent and its leaf position. ToString reports only
 * whether each document is present, as "OK" or "<null>", and never prints their contents.
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public sealed class OiSelectedSubDocument {
        public int LeafPosition { get; set; }

        public IDmsDocument LeafParent { get; set; }

        public IDmsDocument SelectedSubDocument { get; set; }

        public override string ToString() {
            return string.Format("leaf-pos. = {0} | ", LeafPosition)
                + "leaf-parent = "
                + (LeafParent != null ? "OK" : "<null>")
                + " | sub-document = "
                + (SelectedSubDocument != null ? "OK" : "<null>");
        }
    }
}

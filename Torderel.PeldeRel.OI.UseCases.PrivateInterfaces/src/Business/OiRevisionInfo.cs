/*
 * Holds a revision number and comment. A null comment prints as "rev-number = 3 | rev-comment =
 * <null>".
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public sealed class OiRevisionInfo {
        public string Comment { get; set; }
        public int Number { get; set; }

        public override string ToString() => string.Format(
            "rev-number = {0} | " + "rev-comment = {1}",
            Number, Comment ?? "<null>"
        );
    }
}

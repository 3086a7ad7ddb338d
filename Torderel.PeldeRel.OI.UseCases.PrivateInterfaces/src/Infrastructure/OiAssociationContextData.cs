/*
 * Plain data holder with three string properties, all null until set, including ArchiveAsCopy kept
 * as text.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Infrastructure
{
    public sealed class OiAssociationContextData
    {
        public string PersonIds { get; set; }

        public string TrainingIds { get; set; }

        public string ArchiveAsCopy { get; set; }
    }
}

/*
 * Reads the topic rules (Betreff-Knigge) of the DMS database.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IBetreffKniggeManager
    {
        void SetFields(IIndexMaskPresentation presentation);

        void SetExtenderFields(IIndexMaskPresentation presentation);

        void UpdateRules(IIndexMaskPresentation presentation);
    }
}

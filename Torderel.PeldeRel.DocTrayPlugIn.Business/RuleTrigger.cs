/*
 * When the rules of an index mask run: e.g. after new index data was created.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public enum RuleTrigger
    {
        IndexDataCreated
    }
}

/*
 * The document analyser's (PEA) results of a tray document as the index masks read them.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IPeaManager
    {
    }
}

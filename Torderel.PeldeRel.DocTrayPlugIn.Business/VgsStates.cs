/*
 * The state of the check of a client's data (VGS) in the index mask.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public enum VgsStates
    {
        NotCalled,
        DapNotStarted,
        NewTaxClientEditHost,
        ChangeTaxClientEditHost
    }
}

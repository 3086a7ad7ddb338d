/*
 * The DMS workflows a context container can come from: filing, the DMS outbox, editing the index
 * values of an archived document, a contact, the workplace.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    public enum WorkflowContext
    {
        None = 0,
        Filing,
        DmsOutbox,
        DmsEditIndex,
        Contact,
        WorkPlace
    }
}

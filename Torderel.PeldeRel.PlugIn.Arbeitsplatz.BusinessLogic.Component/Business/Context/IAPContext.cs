/*
 * A workplace (AP) context: a list of the workplace, such as the receipts of a client, which opens
 * a DMS context.
 */
namespace Torderel.PeldeRel.Business.Context
{
    public interface IAPContext
    {
        int ID { get; }
    }
}

/*
 * Persists the addressors and recipients of post (N_ABS_EMPF).
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    /// <summary>
    /// Works on addressor/recipient records one at a time, which are looked up by an int number,
    /// and also has a delete that takes no argument and returns an int.
    /// </summary>
    public interface IAddressorRecipientPersistenceService
    {
        int DeleteAllAddressorRecipients();

        IAddressorRecipient GetAddressorRecipientByNumber(int number);

        IAddressorRecipient InsertAddressorRecipient(IAddressorRecipient addressorRecipient);

        void UpdateAddressorRecipient(IAddressorRecipient addressorRecipient);
    }
}

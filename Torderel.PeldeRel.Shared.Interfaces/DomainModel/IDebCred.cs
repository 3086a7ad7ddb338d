/*
 * A debtor or creditor (Debitor/Kreditor) of a client, as the data layer reads and writes it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface IDebCred : IDmsBaseDto
    {
        int Identifier { get; set; }

        string Number { get; set; }

        string Name { get; set; }

        string ClientNumber { get; set; }

        string DifferingNumber { get; set; }

        string RecordType { get; set; }
    }
}

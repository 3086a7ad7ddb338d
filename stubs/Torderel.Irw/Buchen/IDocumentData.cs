/*
 * Stand-in for the accounting host's booking data of a receipt (Torderel.Irw.BusinessComponents
 * .Common.External.Buchen.Interface.IDocumentData): the fields a booking proposal is filled from.
 */
using System;

namespace Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface
{
    public interface IDocumentData
    {
        string DocumentId { get; }

        DateTime? Datum { get; }

        string Waehrung { get; }

        decimal? RechBetrag { get; }

        char? SHKennzeichen { get; }

        string Belegfeld1 { get; }

        string Belegfeld2 { get; }

        short? BuSchluessel { get; }

        string Buchungstext { get; }

        int? Konto { get; }

        int? GegenKonto { get; }

        string Kost1 { get; }

        string Kost2 { get; }

        decimal? KostMenge { get; }

        decimal? Skonto { get; }
    }
}

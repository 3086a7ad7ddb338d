/*
 * The side of a document property that the data layer fills from an index row: the stored value
 * and its type, its text, and whether it was changed since.
 */
using System;

namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface IDmsDocumentPropertyModifiable
    {
        Type DatastoreType { get; set; }

        object DatastoreValueProperty { get; set; }

        string StringValueProperty { get; set; }

        bool ModifiedProperty { get; set; }
    }
}

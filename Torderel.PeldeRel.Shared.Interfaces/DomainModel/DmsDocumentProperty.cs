/*
 * One index property of a document: its name, which is the column of the document index table when
 * DataStoreInformation is set, its stored value and its text.
 */
using System;

namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public sealed class DmsDocumentProperty : IDmsDocumentPropertyModifiable
    {
        public DmsDocumentProperty(string name, bool dataStoreInformation)
        {
            Name = name;
            DataStoreInformation = dataStoreInformation;
        }

        public string Name { get; }

        public bool DataStoreInformation { get; }

        public object DatastoreValue { get; private set; }

        public string StringValue { get; private set; }

        Type IDmsDocumentPropertyModifiable.DatastoreType { get; set; }

        object IDmsDocumentPropertyModifiable.DatastoreValueProperty
        {
            get { return DatastoreValue; }
            set { DatastoreValue = value; }
        }

        string IDmsDocumentPropertyModifiable.StringValueProperty
        {
            get { return StringValue; }
            set { StringValue = value; }
        }

        bool IDmsDocumentPropertyModifiable.ModifiedProperty { get; set; }
    }
}

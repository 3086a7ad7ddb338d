/*
 * The office integration's view of one open Office document or Outlook item: its application, its
 * native object, names and state, reading its properties and fields, writing index values into it,
 * its hyperlinks, saving, closing and deleting it, and switching its events. Disposed tells that
 * the adapter let go of its document.
 */
using System;
using System.Collections.Generic;

namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public interface IOfficeDocumentAdapter : IDisposable
    {
        event EventHandler Disposed;

        IOfficeApplicationAdapter ApplicationAdapter { get; set; }

        object NativeDocument { get; set; }

        string FullPath { get; }

        string Name { get; }

        string FullFileName { get; }

        bool Modified { get; set; }

        bool ReadOnly { get; }

        bool HasMacros { get; }

        string GetField(string fieldName, out bool fieldProcessed);

        string GetProperty(string propertyName, out bool propertyProcessed);

        void SetDocumentProperties(IReadOnlyDictionary<string, OiDocumentProperty> officeProperties, bool useDocumentVariables);

        void UpdateDocumentPropertyFields();

        void CreateDocumentLink(string displayName, string address, string tooTipText);

        IReadOnlyCollection<IOfficeDocumentLinkAdapter> GetDocumentLinks(Func<IOfficeDocumentLinkAdapter, bool> predicate);

        void UpdateDocumentLinks(IReadOnlyCollection<IOfficeDocumentLinkAdapter> documentLinks);

        void SaveAs(string saveFullName, bool beAwareOfMacros = false);

        void Save();

        void Close();

        void Delete();

        void SetCaption(string caption);

        string GetDocumentSaveExtension();

        void ToggleEvents(bool state);

        void DeleteNativeMetadata();
    }
}

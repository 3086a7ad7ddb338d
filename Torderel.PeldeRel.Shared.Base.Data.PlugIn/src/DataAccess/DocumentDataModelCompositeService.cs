/*
 * Base for document composite services tied to one document context. The constructor fixes the
 * context, and the first read of DocumentDataModelManager resolves a data manager for that context
 * from the service provider, gives it the WorkItem and caches it for later calls.
 */
using System;
using System.Globalization;
using System.Threading;

using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.Shared.Base.Data.DataAccess
  {
  public abstract class DocumentDataModelCompositeService : DmsDataModelCompositeService<IDmsDocument>
    {
    /// <summary>
    /// Null or empty contexts are rejected, so the lookup key built later always ends in a
    /// non-empty context.
    /// </summary>
    protected DocumentDataModelCompositeService(string documentContext)
      {
      if (string.IsNullOrEmpty(documentContext))
        {
        throw new ArgumentNullException("documentContext", "NO document-context given!");
        }
      DocumentContext = documentContext;
      }

    protected IDmsDataModelAccess<IDmsDocument> DocumentDataModelManager
      {
      get
        {
        bool initialized = _documentDataManager != null;
        object syncLock = null;
        return
          LazyInitializer.EnsureInitialized
            (
            ref
              _documentDataManager,
            ref
              initialized,
            ref
              syncLock,
            () =>
              {
              // The factory both sets the field and returns it, so SetEnvironmentInfoUnit acts on
              // the same instance that gets cached.
              _documentDataManager =
                DmsServiceProvider.GetService(typeof(IDmsDocument), MakeDocumentDataManagerArgument()) as
                  IDmsDataModelAccess<IDmsDocument>;
              if (_documentDataManager != null)
                {
                // Only a resolved manager gets the WorkItem, because a missing service or a failed
                // cast yields null.
                _documentDataManager.AsEnvironmentInfoExtensible().SetEnvironmentInfoUnit(WorkItem);
                }
              return _documentDataManager;
              }
            );
        }
      }

    private string DocumentContext { get; set; }

    /// <summary>
    /// Joins type name, "DataManager" and context with underscores: for context "I_ARCHIV" this
    /// gives "IDmsDocument_DataManager_I_ARCHIV".
    /// </summary>
    private string MakeDocumentDataManagerArgument()
      {
      string argument =
        string.Format
          (CultureInfo.CurrentCulture,
          "{0}{1}{2}{3}{4}",
          typeof(IDmsDocument).Name,
          "_",
          "DataManager",
          "_",
          DocumentContext);
      return argument;
      }

    private IDmsDataModelAccess<IDmsDocument> _documentDataManager;
    }
  }

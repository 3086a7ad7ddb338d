/*
 * Offers the document viewer one live OCR target and turns OCR text sent to it into a
 * NewOcrNoteAvailable event. GetLiveOcrTargets registers the target ID with its resource text, and
 * ProcessLiveOcrResult forwards text only for that same ID.
 */
using System;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.EventModel;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.WorkItemModel;
using System.Collections.Generic;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
  [WorkItem(typeof(IDocTrayViewerExtension))]
  public class DocTrayViewerExtension : WorkItem, IDocTrayViewerExtension
  {
    private IResourceDataManager resourceDataManager;
    private IResourceDataManager ResourceDataManager
    {
      get { return resourceDataManager ?? (resourceDataManager = Services.Get<IResourceDataManager>(true)); }
    }

    private readonly Dictionary<string, string> ocrTargets = new Dictionary<string, string>();

    /// <summary>
    /// The display text comes from the resource manager under DocumentViewer.LiveOCR; the
    /// dictionary handed back is the instance field itself, not a copy.
    /// </summary>
    public IDictionary<string, string> GetLiveOcrTargets()
    {
      ocrTargets["Torderel.PeldeRel.DocTrayPlugIn.ViewerExtension"] = ResourceDataManager.Get<string>("DocumentViewer.LiveOCR", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
      return ocrTargets;
    }

    public void ProcessLiveOcrResult(string targetId, string content)
    {
      // Results sent to any other target ID are ignored.
      if (targetId == "Torderel.PeldeRel.DocTrayPlugIn.ViewerExtension")
      {
        FireNewOcrNoteAvailable(content);
      }
    }

    #region event
    [EventPublication("topics://PeldeRel.DocTrayPlugIn.Business.NewOcrNoteAvailable")]
    public event EventHandler<DataEventArgs<string>> NewOcrNoteAvailable;

    private void FireNewOcrNoteAvailable(string content)
    {
      using (Framework.Diagnostics.Tracer.TraceMethod(Framework.Diagnostics.Level.Verbose, Namespace.TraceCategory, this))
      {
        // Copying the delegate to a local first means a handler removed between the null check and
        // the call cannot cause a NullReferenceException.
        EventHandler<DataEventArgs<string>> eventHandler = NewOcrNoteAvailable;
        if (eventHandler != null)
        {
          eventHandler(this, new DataEventArgs<string>(content));
        }
      }
    }
    #endregion event
  }
}

/*
 * Converts a source document to a multi-page TIFF on a background worker and reports the result
 * through RaiseRenderingFinished. StartImageRenderer creates the converter and worker on first use
 * and queues the file; the worker checks the Cache and only converts when no TIFF is on disk.
 * AbortCurrentWork tears both objects down and drops the current file's cache entry, so the next
 * start builds fresh ones.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using Converter.Worker;
using System.Threading;
using System.Windows.Threading;
using PeldeRel.MobileClient.Data;
using PeldeRel.MobileClient.Interface;

namespace PeldeRel.MobileClient.Business
{
  public class DocumentRenderer : IDisposable
  {
    ///Wird außerhalb des Scopes des Renderers verwendet -> public
    public event RenderingFinished RaiseRenderingFinished;

    private DocumentConverterWorker _documentConverterWorker;
    private FileInfo _currentWorkingFile;
    private FileInfo _targetFile;
    private AbortableBackgroundWorker _backgroundRenderer;
    private int _rc;
    private int _pageCount;
    private readonly Cache _cache;
    private bool _disposed;

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (!_disposed)
      {
        if (disposing)
        {
          try
          {
            AbortCurrentWork(); 
            _backgroundRenderer?.Dispose();
            _backgroundRenderer = null;
            _documentConverterWorker?.Dispose();
            _documentConverterWorker = null;
            _currentWorkingFile = null;
            _targetFile = null;
            _cache.Dispose();
          }
          finally
          {
            GC.Collect();
          }
        }
      }
      _disposed = true;
    }

    ~DocumentRenderer()
    {
      Dispose(false);
    }

    /// <summary>
    /// Page limit, timeout and resolution passed unchanged to ConvertFile.
    /// </summary>
    private const int MaxPageAbort = 300;
    private const int TimeOut = 20000;
    private const uint Dpi = 200;
    private string _convertInfo = "";

    public DocumentRenderer()
    {
      _cache = new Cache();
      this._rc = 0;
    }

    /// <summary>
    /// RunWorkerAsync throws while the worker is still busy, so a running conversion must be
    /// aborted before another file is started.
    /// </summary>
    public void StartImageRenderer(FileInfo sourceFile)
    {
      if (this._documentConverterWorker == null)
      {
        this._documentConverterWorker = new DocumentConverterWorker();
        this._documentConverterWorker.setLoggingState(false);
      }

      if (this._backgroundRenderer == null)
      {
        this._backgroundRenderer = new AbortableBackgroundWorker();
        this._backgroundRenderer.DoWork += new DoWorkEventHandler(BackgroundRendererDoWork);
        this._backgroundRenderer.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundRendererRunWorkerCompleted);
        this._backgroundRenderer.WorkerSupportsCancellation = true;
      }

      this._backgroundRenderer.RunWorkerAsync(sourceFile);
    }

    /// <summary>
    /// Does nothing when no conversion is running. Otherwise the thread is aborted, handlers
    /// unhooked and both worker and converter disposed; after a one-second wait the cache entry of
    /// the current file, with any partial TIFF, is deleted.
    /// </summary>
    public void AbortCurrentWork()
    {
      if (_backgroundRenderer != null && _backgroundRenderer.IsBusy)
      {
        _backgroundRenderer.Abort();
        _backgroundRenderer.DoWork -= new DoWorkEventHandler(BackgroundRendererDoWork);
        _backgroundRenderer.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(BackgroundRendererRunWorkerCompleted);
        _backgroundRenderer.Dispose();
        _backgroundRenderer = null;
        if (_documentConverterWorker != null)
        {
          _documentConverterWorker.Dispose();
          _documentConverterWorker = null;
          Thread.Sleep(1000);

          if (_currentWorkingFile != null)
            _cache.DeleteFileFromCache(_currentWorkingFile.FullName);
          _currentWorkingFile = null;
        }
      }
    }

    /// <summary>
    /// Runs on the worker thread, so error dialogs open from there and errors end as a cancelled
    /// run. A ThreadAbortException caught here is re-raised by the runtime at the end of its catch
    /// block and handled in AbortableBackgroundWorker.OnDoWork.
    /// </summary>
    private void BackgroundRendererDoWork(object sender, DoWorkEventArgs e)
    {
      try
      {
        BackgroundWorker bw = sender as BackgroundWorker;
        FileInfo source = e.Argument as FileInfo;
        if (bw != null && source != null)
        {
          if (bw.CancellationPending)
          {
            e.Cancel = true;
          }
          else
          {
            e.Result = ConvertFileToTif(source);
          }
        }
      }
      catch (FileNotFoundException ex)
      {
        MessageBox.Show((ex.InnerException ?? ex).ToString(), "Datei nicht gefunden");
        e.Cancel = true;
        _backgroundRenderer?.Abort();
      }
      catch (ThreadAbortException)
      {
        // Abort hier ignorieren.
        // Hier wird der Rendervorgang abgebrochen.
        // Das passiert immer bei der neuen Dokumentenauwahl und ist ein gewollter
        // Vorgang.
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.ToString(), "Allgemeiner Fehler beim Umwandeln zu TIF");
        e.Cancel = true;
        _backgroundRenderer?.Abort();
      }
    }

    /// <summary>
    /// Reading e.Result on a cancelled run would throw, so the event fires only for completed runs;
    /// its FileInfo may be null or point to a file never produced.
    /// </summary>
    private void BackgroundRendererRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      if (((BackgroundWorker)sender).IsBusy == false && !e.Cancelled)
      {
        RaiseRenderingFinished?.Invoke("Rendering abgeschlossen", e.Result as FileInfo);
      }
    }

    /// <summary>
    /// Returns null for a missing source or when the cache cannot create an entry. A TIFF already
    /// on disk is returned without conversion. Otherwise CanConvert must return 0 before
    /// ConvertFile runs; on any other code the target is still returned, so callers should check
    /// Exists.
    /// </summary>
    private FileInfo ConvertFileToTif(FileInfo source)
    {
      // is source valid.
      if (source == null || !source.Exists)
        return null;

      // prüft ob im Cache vorhanden
      bool result = _cache.AddFileToCache(source.FullName);
      _currentWorkingFile = new FileInfo(source.FullName);

      if (result)
      {
        _targetFile = new FileInfo(_cache.GetCachedFileName(source.FullName));
        if (!_targetFile.Exists)
        {
          // create the target
          _rc = _documentConverterWorker.CanConvert(source, DocumentConverterWorker.TargetFormat.Tif);
          if (_rc == 0)
          {
            _rc = _documentConverterWorker.ConvertFile(source, _targetFile,
                DocumentConverterWorker.TargetFormat.Tif,
                ref _convertInfo, ref _pageCount, MaxPageAbort,
                TimeOut, Dpi);

            // FileInfo keeps the earlier not-found state; Refresh lets Exists report the newly
            // written file.
            if (_rc == 0)
              _targetFile.Refresh();
          }
        }
        return _targetFile;
      }
      return null;
    }

    public FileInfo CurrentWorkingFile 
    {
      get
      {
        return _currentWorkingFile;
      }
    }

    /// <summary>
    /// Valid only after a conversion attempt has set the target file.
    /// </summary>
    public string TargetFile
    {
      get
      {
        return _targetFile.FullName;
      }
    }
  }
}

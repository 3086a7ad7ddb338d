/*
 * Maps source file paths to TIFF output paths under a DmsExport folder in the user's
 * application-data directory, one GUID-named subfolder per entry. AddFileToCache creates or
 * refreshes an entry, GetCachedFileName looks its path up, and DeleteFileFromCache removes the
 * subfolder and the entry. The cache only reserves paths and creates folders; it writes no image
 * itself. Disposing deletes the whole DmsExport folder.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.IO;

namespace PeldeRel.MobileClient.Business
{
  /// <summary>
  /// Cache für gerenderte Dateien
  /// </summary>
  internal class Cache : IDisposable
  {
    /// <summary>
    /// Class CacheEntry
    /// </summary>
    private class CacheEntry
    {
      private string _guid;
      private string _tempFileName;

      /// <summary>
      /// fügt einen neuen Cacheeintrag hinzu
      /// </summary>
      internal static CacheEntry AddEntry(string sourceFileName)
      {
        // Creates a new GUID subfolder and names the output after the source file plus .tif, so
        // report.pdf becomes GUID\report.pdf.tif; that file does not exist yet.
        FileInfo f = new FileInfo(sourceFileName);
        Guid guid = Guid.NewGuid();

        // erzeugen der Verzeichnisstruktur
        DirectoryInfo tempDir = new DirectoryInfo(TempFilePath + guid + @"\");

        // bauen des Cachedateinamen
        string cacheFile = TempFilePath + guid + @"\" + f.Name + ".tif";

        // wenn das Verzeichnis noch nicht existiert soll es erzeugt werden
        if (!tempDir.Exists)
        {
          tempDir.Create();
        }

        CacheEntry entry = new CacheEntry()
        {
          _guid = guid.ToString(),
          _tempFileName = cacheFile
        };
        return entry;
      }

      public string TempFileName
      {
        get { return _tempFileName; }
      }
    }

    /// <summary>
    ///   Pfad zu den temporären Dateien der Rendererausgabe
    /// </summary>
    private static readonly string TempFilePath =
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
        @"\DmsExport\";

    private bool _disposed;
    /// <summary>
    /// Keyed by the source path string as passed in, so two spellings of one path make two entries.
    /// </summary>
    private Dictionary<string, CacheEntry> _cacheEntries;

    /// <summary>
    /// dispose
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Dispose Methode
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      // Cleanup only runs on an explicit Dispose; the finalizer path just marks the object
      // disposed and leaves the files on disk.
      if (!_disposed)
      {
        if (disposing)
        {
          try
          {
            _cacheEntries = null;
            // Removes the whole DmsExport tree, including folders of other Cache instances, and
            // lets any IO error reach the caller.
            Helper.DeleteDirectory(TempFilePath);
          }
          catch (Exception)
          {
            throw;
          }
          finally
          {
            GC.Collect();
          }
        }
      }
      _disposed = true;
    }

    /// <summary>
    /// Destructor
    /// </summary>
    ~Cache()
    {
      Dispose(false);
    }

    /// <summary>
    /// constructor
    /// </summary>
    public Cache()
    {
      _cacheEntries = new Dictionary<string, CacheEntry>();
    }

    /// <summary>
    /// prüft ob Datei im Cacheverzeichnis vorhanden ist
    /// </summary>
    public bool AddFileToCache(string sourceFileName)
    {
      // Returns true when an entry exists afterwards. An unknown path gets a new entry; a known
      // one is rebuilt under a new GUID when the source was written after the cached TIFF. A TIFF
      // that was never written reports the earliest file time, so its entry is rebuilt too. False
      // comes only from a failed removal.
      if (!_cacheEntries.ContainsKey(sourceFileName))
      {
        _cacheEntries.Add(sourceFileName, CacheEntry.AddEntry(sourceFileName));
        return true;
      }
      else if (_cacheEntries.ContainsKey(sourceFileName))
      {
        FileInfo source = new FileInfo(sourceFileName);
        FileInfo target = new FileInfo(GetCachedFileName(sourceFileName));
        if (source.LastWriteTime > target.LastWriteTime)
        {
          if (DeleteFileFromCache(sourceFileName))
          {
            _cacheEntries.Add(sourceFileName, CacheEntry.AddEntry(sourceFileName));
            return true;
          }
          return false;
        }
        else
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Dateiname zum Cacheeintrag
    /// </summary>
    public string GetCachedFileName(string sourceFileName)
    {
      // Returns null for a path with no entry, so callers wrapping the result in FileInfo must
      // have added the path first.
      if (_cacheEntries.ContainsKey(sourceFileName))
      {
        CacheEntry found = null;
        _cacheEntries.TryGetValue(sourceFileName, out found);
        if (found != null)
          return found.TempFileName;
      }
      return null;
    }

    /// <summary>
    /// löscht Datei aus Cache.
    /// </summary>
    public bool DeleteFileFromCache(string sourceFileName)
    {
      // A path with no entry counts as already removed and returns true. Otherwise the GUID folder
      // is deleted before the entry, so a failed deletion keeps the entry.
      if (_cacheEntries.ContainsKey(sourceFileName))
      { 
        try
        {
          CacheEntry found = null;
          _cacheEntries.TryGetValue(sourceFileName, out found);
          Helper.DeleteDirectory(Path.GetDirectoryName(found.TempFileName));
          return _cacheEntries.Remove(sourceFileName);
        }
        catch (DirectoryNotFoundException e)
        {
          throw new DirectoryNotFoundException("Verzeichniseintrag im Cache nicht gefunden", e);
        }
        catch (FileNotFoundException e)
        {
          throw new FileNotFoundException("Zu löschende Datei im Cache nicht gefunden", e);
        }
        catch (UnauthorizedAccessException e)
        {
          throw new UnauthorizedAccessException("zugriff auf Datei oder Verzeichnis im Cache verweigert", e);
        }
        catch (Exception e)
        {
          throw new Exception("Allgemeiner Fehler beim Löschen der Cachedatei", e);
        }
      }
      return true;
    }
  }
}

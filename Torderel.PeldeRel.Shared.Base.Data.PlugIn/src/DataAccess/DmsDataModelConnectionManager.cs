/*
 * Supplies connection handlers for the DMS database and sets up that connection the first time one
 * is asked for. GetConnectionHandler checks a per-instance flag. While the flag is false it runs
 * InitializeDatabaseConnection, which reads the database path from configuration through
 * GetDatabasePath, replaces any connection already registered under the key, and registers a new
 * configuration with the injected connection manager. The flag is set only after registration
 * succeeds, so a failed setup is retried on the next call. Any exception during this reaches
 * callers wrapped in a DmsDataAccessException.
 */
using System;

using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Base.Data.DataManager;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Data;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;

namespace Torderel.PeldeRel.Shared.Base.Data.DataAccess
{
  [Torderel.Framework.PlugInModel.Service(typeof(IDmsDataModelConnectionManager))]
  public sealed class DmsDataModelConnectionManager : IDmsDataModelConnectionManager
  {
    public DmsDataModelConnectionManager([ServiceDependency] IConnectionManager connectionManager)
    {
      ConnectionManager = connectionManager;
    }

    /// <summary>
    /// Each call returns a new ConnectionHandler bound to the same connection key, while the
    /// connection itself is registered only once per instance.
    /// </summary>
    public IConnectionHandler GetConnectionHandler()
    {
      try
      {
        if (!IsConnectionInitialized)
        {
          InitializeDatabaseConnection("Torderel.PeldeRel.DmsDb", "DMSDB.mdf");
        }
        return new ConnectionHandler(ConnectionManager, "Torderel.PeldeRel.DmsDb");
      }
      catch(Exception ex)
      {
        // Setup errors are also recorded inside InitializeDatabaseConnection and possibly
        // GetDatabasePath, so one failure can be recorded at each level it passes through. It is
        // then wrapped here with the original kept as the inner exception.
        DmsRecorder.RecordError(OpCodes.DataModelConnectionManagerModule.GetConnectionHandler, ex);
        throw new DmsDataAccessException("Error while getting ConnectionHandler.", ex);
      }
    }

    private IConnectionManager ConnectionManager { get; set; }

    private bool IsConnectionInitialized { get; set; }

    private void InitializeDatabaseConnection(string connectionKey, string databaseName)
    {
      if (string.IsNullOrEmpty(connectionKey))
      {
        throw new ArgumentNullException("connectionKey", "connectionKey is <null> or empty!");
      }
      if (string.IsNullOrEmpty(databaseName))
      {
        throw new ArgumentNullException("databaseName", "databaseName is <null> or empty!");
      }

      using(var tracer = DmsRecorder.RecordScope(OpCodes.DataModelConnectionManagerModule.InitializeDatabaseConnection, "{0} | {1}", connectionKey, databaseName))
      {
        try
        {
          var databasePath = GetDatabasePath();

          // check connection
          if (ConnectionManager.ContainsKey(connectionKey))
          {
            // Any connection already registered under this key is removed first, so the new
            // configuration with the current path takes its place.
            ConnectionManager.Remove(connectionKey);
            tracer.RecordInformation("OLD connection removed!");
          }

          var connectionConfiguration = new ConnectionConfiguration()
                                          {
                                            Key = connectionKey,
                                            DatabasePathName = databasePath,
                                            DatabaseUserName = "D_DMSDB",
                                            CheckDatabaseForDatabaseCheck = false,
                                            CheckForDatabaseLock = true,
                                            ConApiVersion = 2,
                                            MultipleActiveResultSets = true,
                                            DatabaseIsDefinedBy = DatabaseDefinition.PathName
                                          };

          ConnectionManager.AddNew(connectionConfiguration);

          tracer.RecordInformation("connection successfully ADDED");
          // Reached only after AddNew returns. An exception anywhere above leaves the flag false.
          IsConnectionInitialized = true;
        }
        catch(Exception ex)
        {
          DmsRecorder.RecordError(OpCodes.DataModelConnectionManagerModule.InitializeDatabaseConnection, ex);
          throw;
        }
      }
    }


    private string GetDatabasePath()
    {
      string databasePath;
      using (var tracer = DmsRecorder.RecordScope(OpCodes.DataModelConnectionManagerModule.GetDatabasePath))
      {
        try
        {
          Torderel.PeldeRel.Shared.Saperion.Data.IDmsConfigurationHandler dmsConfigurationHandler = DmsServiceProvider.GetService<Torderel.PeldeRel.Shared.Saperion.Data.IDmsConfigurationHandler>();
          databasePath = dmsConfigurationHandler.GetConfigurationValue("TORDEREL Database", "Database");

          // A missing or blank setting becomes a DmsDataAccessException here. The catch below
          // rethrows that type without recording it, while any other exception from the service
          // lookup or the configuration read is recorded and then rethrown.
          if (string.IsNullOrWhiteSpace(databasePath))
          {
            throw new DmsDataAccessException("databasePath is null or empty!");
          }
        }
        catch(DmsDataAccessException)
        {
          throw;
        }
        catch(Exception ex)
        {
          DmsRecorder.RecordError(OpCodes.DataModelConnectionManagerModule.GetDatabasePath, ex);
          throw;
        }
        // The path is attached to the recorder scope as its return value only when it was read
        // successfully.
        tracer.SetScopeReturnValue(databasePath);
      }
      return databasePath;
    }
  }
}

/*
 * Exposes an automation server object, created from a fixed ProgID, through typed properties and
 * methods that each forward to a late-bound property read, property write or Invoke call on the
 * base LateBoundComObject. Every member opens a recorder scope under the low-level API reason,
 * tags it with an operation code and call text, records the return value or a success/fail flag,
 * and closes the scope on exit even when the COM call throws. Collection properties wrap the
 * returned COM collection in a SaperionServerCollection subclass together with a factory delegate,
 * and that subclass turns each raw item from Item or Add into a typed wrapper. Passwords are never
 * written to the trace, only their lengths.
 */
using System.Collections;
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
  /// <summary>
  /// Marked with DmsService for ISaperionServer; the class declares no fields, so all of its state
  /// is the COM object held by the base class.
  /// </summary>
  [DmsService(typeof(ISaperionServer))]
  public class SaperionServer : LateBoundComObject, ISaperionServer
  {
    /// <summary>
    /// Every instance is bound to the COM class named by this ProgID; no connection is made here,
    /// so Connect is a separate call.
    /// </summary>
    public SaperionServer()
      : base("SAPERION.Core")
    {
    }

    // Get and Set property default server
    public string DefaultServer
    {
      get
      {
        // The scope is disposed at the end of the using block, so the recorded call is closed even
        // when the COM read throws.
        using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.ServerModule.DefaultServer, "Get"))
        {
          // A cast rather than as: a null COM value stays null, but any non-string value throws
          // InvalidCastException.
          string result = ((string)(this["DefaultServer"]));
          recordScope.SetScopeReturnValue(result);
          return (result);
        }
      }
      set
      {
        using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.ServerModule.DefaultServer, "Set"))
        {
          // The new value is traced before the write, so it appears in the record even if the COM
          // assignment fails.
          recordScope.RecordInformation("New default server: {0}", value);
          this["DefaultServer"] = value;
        }
      }
    }

    // Get and Set property media directory
    public string MediaDirectory
    {
      get
      {
        using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.ServerModule.MediaDirectory, "Get"))
        {
          string result = ((string)(this["MediaDirectory"]));
          recordScope.SetScopeReturnValue(result);
          return (result);
        }
      }
      set
      {
        using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.ServerModule.MediaDirectory, "Set"))
        {
          recordScope.RecordInformation("New MediaDirectory: {0}", value);
          this["MediaDirectory"] = value;
        }
      }
    }

    // Get and Set property protocols
    public string Protocols
    {
      get
      {
        using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.ServerModule.Protocols, "Get"))
        {
          string result = ((string)(this["Protocols"]));
          recordScope.SetScopeReturnValue(result);
          return (result);
        }
      }
      set
      {
        using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.ServerModule.Protocols, "Set"))
        {
          recordScope.RecordInformation("New Protocols: {0}", value);
          this["Protocols"] = value;
        }
      }
    }

    // Get property server problems
    public bool ServerProblems
    {
      get
      {
        using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.ServerModule.ServerProblems, ""))
        {
          // Unboxing cast: a null or non-bool COM value throws instead of reading as false.
          bool result = (bool)(this["ServerProblems"]);
          recordScope.SetScopeReturnValue(result);
          return (result);
        }
      }
    }

    // Verbinden mit Default Server mit aktuellem Loginstatus
    public bool Connect()
    {
      using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.ServerModule.Connect, "Connect()"))
      {
        // The no-argument overload leaves the choice of server to the COM object; the trace text
        // is the literal call.
        bool result = (bool)(this.Invoke("Connect"));
        recordScope.SetScopeReturnValue(result);
        return (result);
      }
    }

    // Verbinden mit angegebenen Server mit aktuellem Loginstatus
    public bool Connect(string serverName)
    {
      using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.ServerModule.Connect, string.Format("Connect('{0}')", serverName)))
      {
        bool result = (bool)(this.Invoke("Connect", serverName));
        recordScope.SetScopeReturnValue(result);
        return (result);
      }
    }

    // Verbinden mit angegebenen Server und Passwort
    public bool Connect(string serverName, string password)
    {
      // Only the password length goes into the trace text, with -1 for null; e.g. server "ARCH"
      // with password "secret" records Connect('ARCH',PW(6)), and a null password records
      // Connect('ARCH',PW(-1)).
      using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.ServerModule.Connect, string.Format("Connect('{0}',PW({1}))", serverName, (null == password) ? -1 : password.Length)))
      {
        // The password itself is passed through unchanged; the returned value is unboxed to bool,
        // so a null return throws.
        bool result = (bool)(this.Invoke("Connect", serverName, password));
        recordScope.SetScopeReturnValue(result);
        return (result);
      }
    }

    // Get property connected
    public bool Connected
    {
      get
      {
        using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.ServerModule.Connected, ""))
        {
          bool result = (bool)(this["Connected"]);
          recordScope.SetScopeReturnValue(result);
          return (result);
        }
      }
    }

    // Password setzen
    public bool SetPassword(string oldPwd, string newPwd)
    {
      using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.ServerModule.SetPassword, ""))
      {
        // Traces the lengths of old and new password, -1 for null, e.g. "old1" to "newpass" gives
        // (4) --> (7).
        recordScope.RecordInformation("({0}) --> ({1})", (null == oldPwd) ? -1 : oldPwd.Length, (null == newPwd) ? -1 : newPwd.Length);
        bool result = (bool)(this.Invoke("SetPassword", oldPwd, newPwd));
        recordScope.SetScopeReturnValue(result);
        return (result);
      }
    }

    // Zugriff auf drivesCollection
    public Saperion.LowLevel.Api.IDrivesCollection Drives
    {
      get
      {
        using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.ServerModule.Drives, ""))
        {
          // The raw COM collection is wrapped with Drive.CreateObject as its item factory, so
          // every later Item or Add on the wrapper hands back what that factory returns.
          object result = Property("Drives");
          var iResult = new DrivesCollection(result, Drive.CreateObject);
          // Reading Count makes one more COM call and opens its own Count scope nested inside this
          // one; the recorded value is the drive count at the time of this read.
          recordScope.SetScopeReturnValue(iResult.Count);
          return (iResult);
        }
      }
    }

    // Zugriff auf Drive
    public Saperion.LowLevel.Api.IDrive GetDrive(string driveName)
    {
      using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.ServerModule.GetDrive, driveName))
      {
        // The drive name is passed as an extra argument to Property and the raw result goes
        // straight to the factory.
        object result = Property("Drives", driveName);
        var iResult = Drive.CreateObject(result);
        // Records success or fail from whether the factory produced a non-null object; the drive
        // itself is not traced.
        recordScope.SetScopeReturnValue((null != iResult) ? "success" : "fail");
        return (iResult);
      }
    }

    // Shutdown server
    public bool Shutdown()
    {
      using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.ServerModule.Shutdown, ""))
      {
        // Returns the COM method's result unboxed to bool; nothing in this wrapper changes or
        // marks its state after a shutdown.
        bool result = (bool)(this.Invoke("Shutdown"));
        recordScope.SetScopeReturnValue(result);
        return (result);
      }
    }

    // Get property caches
    public ICacheCollection Caches
    {
      get
      {
        using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.ServerModule.Caches, ""))
        {
          object caches = Property("Caches");
          // Same wrapping as Drives: Cache.CreateObject becomes the item factory, and the Count
          // read adds a nested scope.
          var iResult = new CacheCollection(caches, Cache.CreateObject);
          recordScope.SetScopeReturnValue(iResult.Count);
          return (iResult);
        }
      }
    }

    // Get property ServerPools
    public IServerPoolCollection ServerPools
    {
      get
      {
        using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.ServerModule.ServerPools, ""))
        {
          object serverPools = Property("ServerPools");
          // Same pattern with ServerPool.CreateObject as factory; the traced value is the pool
          // count.
          var iResult = new ServerPoolCollection(serverPools, ServerPool.CreateObject);
          recordScope.SetScopeReturnValue(iResult.Count);
          return (iResult);
        }
      }
    }

    // Get property global pools
    public IGlobalPoolCollection GlobalPools
    {
      get
      {
        using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.ServerModule.GlobalPools, ""))
        {
          object globalPools = Property("GlobalPools");
          // Same pattern with GlobalPool.CreateObject as factory.
          var iResult = new GlobalPoolCollection(globalPools, GlobalPool.CreateObject);
          recordScope.SetScopeReturnValue(iResult.Count);
          return iResult;
        }
      }
    }
  }

  // Basisklasse fuer Collections
  class SaperionServerCollection : LateBoundComObject, ISaperionServerCollection
  {
    // Item create delegate
    public delegate object CreateItemDelegate(object o);
    /// <summary>
    /// Factory applied to every raw COM item returned by Item or Add; readonly, so it is set once
    /// in the constructor and shared by all calls on this wrapper.
    /// </summary>
    protected readonly CreateItemDelegate CreateItem;

    /// <summary>
    /// Protected, so only subclasses create collections; a null factory is not checked here, and
    /// invoking it at the first Item or Add then throws NullReferenceException.
    /// </summary>
    protected SaperionServerCollection(object o, CreateItemDelegate createItemDelegate)
      : base(o)
    {
      CreateItem = createItemDelegate;
    }

    // Get property Count
    public int Count
    {
      get
      {
        using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.SaperionCollectionsModule.Count, ""))
        {
          // Unboxed as int, so the COM Count must come back as a 32-bit integer; a boxed value of
          // another numeric type throws InvalidCastException.
          int result = (int)(this["Count"]);
          recordScope.SetScopeReturnValue(result);
          return (result);
        }
      }
    }

    /// <summary>
    /// Passes the index unchanged to the COM Item method, so whether it starts at 0 or 1 is decided
    /// by the COM collection; the factory result is returned as an untyped object.
    /// </summary>
    public object Item(int index)
    {
      using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.SaperionCollectionsModule.Item, string.Format("Item({0})", index)))
      {
        object result = CreateItem(Invoke("Item", index));
        recordScope.SetScopeReturnValue((null != result) ? "success" : "fail");
        return (result);
      }
    }

    public void Remove(int index)
    {
      using (DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.SaperionCollectionsModule.Remove, string.Format("Remove({0})", index)))
      {
        // Removal is by index and returns nothing; the trace holds only the call text, and a COM
        // error propagates after the scope closes.
        Invoke("Remove", index);
      }
    }

    // Get enumerator
    public IEnumerator GetEnumerator()
    {
      // The scope covers only creating the enumerator and is disposed on return, so it records
      // that call, not the iteration that follows.
      using (DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.SaperionCollectionsModule.GetEnumerator, ""))
      {
        // The enumerator is handed this wrapper rather than the raw COM object.
        return new SaperionServerCollectionEnumerator(this);
      }
    }
  }

  // Erweiterung von SaperionServerCollection fuer Sammelklasse von Drives
  class DrivesCollection : SaperionServerCollection, IDrivesCollection
  {
    /// <summary>
    /// Only forwards to the base; the factory comes from the caller, which for the Drives property
    /// is Drive.CreateObject.
    /// </summary>
    public DrivesCollection(object o, CreateItemDelegate createItemDelegate)
      : base(o, createItemDelegate)
    {
    }

    public Saperion.LowLevel.Api.IDrive Add(string scsiId, string parm)
    {
      // Plain concatenation builds the trace text, so a null scsiId or parm shows as empty quotes,
      // e.g. Drives.Add('','x').
      using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.SaperionCollectionsModule.Add, "Drives.Add('" + scsiId + "','" + parm + "')"))
      {
        // as turns a factory result that is not an IDrive into null, which is then recorded as
        // fail instead of throwing.
        var result = CreateItem(Invoke("Add", scsiId, parm)) as Saperion.LowLevel.Api.IDrive;
        recordScope.SetScopeReturnValue((null != result) ? "success" : "fail");
        return result;
      }
    }

    // Get enumerator
    public new DrivesEnumerator GetEnumerator()
    {
      // new hides the base GetEnumerator: a caller holding a DrivesCollection reference gets a
      // DrivesEnumerator, one holding the base class type gets the untyped enumerator.
      using (DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.SaperionCollectionsModule.GetEnumerator, ""))
      {
        return new DrivesEnumerator(this);
      }
    }

    // Get indexed item
    public new Saperion.LowLevel.Api.IDrive Item(int index)
    {
      using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.SaperionCollectionsModule.Item, "Drives.Item(" + index.ToString() + ")"))
      {
        // Goes through base.Item, so each call records two scopes, the base one nested inside this
        // one, each with its own success or fail; as maps a non-IDrive result to null.
        Saperion.LowLevel.Api.IDrive result = base.Item(index) as Saperion.LowLevel.Api.IDrive;
        recordScope.SetScopeReturnValue((null != result) ? "success" : "fail");
        return (result);
      }
    }
  }

  // Erweiterung von SaperionServerCollection fuer Sammelklasse von Caches
  class CacheCollection : SaperionServerCollection, ICacheCollection
  {
    public CacheCollection(object o, CreateItemDelegate createItemDelegate)
      : base(o, createItemDelegate)
    {
    }

    // Add a new object
    public ICache Add(string name, string dir)
    {
      using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.SaperionCollectionsModule.Add, "Caches.Add('" + name + "', '" + dir + "')"))
      {
        // as maps a result that is not an ICache to null, which is recorded as fail.
        var result = CreateItem(Invoke("Add", name, dir)) as ICache;
        recordScope.SetScopeReturnValue((null != result) ? "success" : "fail");
        return (result);
      }
    }

    // Get indexed item
    public new ICache Item(int index)
    {
      using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.SaperionCollectionsModule.Item, string.Format("Caches.Item({0})", index)))
      {
        // Unlike Drives.Item this calls Invoke directly, so only one scope is recorded; the
        // explicit cast lets null through as fail but throws on a non-ICache object.
        var result = (ICache)(CreateItem(Invoke("Item", index)));
        recordScope.SetScopeReturnValue((null != result) ? "success" : "fail");
        return (result);
      }
    }

    // Get enumerator
    public new CacheEnumerator GetEnumerator()
    {
      using (DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.SaperionCollectionsModule.GetEnumerator, ""))
      {
        return new CacheEnumerator(this);
      }
    }
  }

  // Erweiterung von SaperionServerCollection fuer Sammelklasse von Server pools
  class ServerPoolCollection : SaperionServerCollection, IServerPoolCollection
  {
    public ServerPoolCollection(object o, CreateItemDelegate createItemDelegate)
      : base(o, createItemDelegate)
    {
    }

    // Add a new object
    public IServerPool Add(string name, string media)
    {
      // This scope records only the call text; the created pool is not traced and no success or
      // fail is recorded.
      using (DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.SaperionCollectionsModule.Add, string.Format("ServerPools.Add('{0}','{1}')", name, media)))
      {
        var result = CreateItem(Invoke("Add", name, media)) as IServerPool;
        return (result);
      }
    }

    // Add a new object
    public IServerPool Add(string name, string media, int max)
    {
      using (DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.SaperionCollectionsModule.Add, string.Format("ServerPools.Add('{0}','{1}',{2})", name, media, max)))
      {
        // max is passed to the COM Add as an extra argument, e.g. Add("P1","M",80) traces
        // ServerPools.Add('P1','M',80).
        var result = CreateItem(Invoke("Add", name, media, max)) as IServerPool;
        return (result);
      }
    }

    // Add a new object
    public IServerPool Add(string name, string media, int max, bool inPercent)
    {
      // string.Format writes the bool as True or False, e.g. Add("P1","M",80,true) traces
      // ServerPools.Add('P1','M',80,True).
      using (DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.SaperionCollectionsModule.Add, string.Format("ServerPools.Add('{0}','{1}',{2},{3})", name, media, max, inPercent)))
      {
        var result = CreateItem(Invoke("Add", name, media, max, inPercent)) as IServerPool;
        return (result);
      }
    }

    // Get indexed item
    public new IServerPool Item(int index)
    {
      using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.SaperionCollectionsModule.Item, string.Format("ServerPools.Item({0})", index)))
      {
        var result = (IServerPool)(CreateItem(Invoke("Item", index)));
        recordScope.SetScopeReturnValue((null != result) ? "success" : "fail");
        return (result);
      }
    }

    // Get enumerator
    public new ServerPoolEnumerator GetEnumerator()
    {
      using (DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.SaperionCollectionsModule.GetEnumerator, ""))
      {
        return new ServerPoolEnumerator(this);
      }
    }
  }

  // Erweiterung von SaperionServerCollection fuer Sammelklasse von Global Pools
  class GlobalPoolCollection : SaperionServerCollection, IGlobalPoolCollection
  {
    public GlobalPoolCollection(object o, CreateItemDelegate createItemDelegate)
      : base(o, createItemDelegate)
    {
    }

    // Add a new object
    public IGlobalPool Add(string name, string serverPool)
    {
      using (DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.SaperionCollectionsModule.Add, string.Format("GlobalPools.Add('{0}','{1}')", name, serverPool)))
      {
        // The server pool is given by its name as a string, passed unchanged to the COM Add.
        var result = CreateItem(Invoke("Add", name, serverPool)) as IGlobalPool;
        return (result);
      }
    }

    // Add a new object
    public IGlobalPool Add(string name, string serverPool, string condition)
    {
      using (DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.SaperionCollectionsModule.Add, string.Format("GlobalPools.Add('{0}','{1}','{2}')", name, serverPool, condition)))
      {
        // The condition string is passed unchanged and quoted in the trace; a null condition shows
        // as empty quotes.
        var result = CreateItem(Invoke("Add", name, serverPool, condition)) as IGlobalPool;
        return (result);
      }
    }

    // Get indexed item
    public new IGlobalPool Item(int index)
    {
      using (var recordScope = DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.SaperionCollectionsModule.Item, string.Format("GlobalPools.Item({0})", index)))
      {
        // Explicit cast as in the other typed Item methods: null is recorded as fail, a
        // non-IGlobalPool object throws.
        var result = (IGlobalPool)(CreateItem(Invoke("Item", index)));
        recordScope.SetScopeReturnValue((null != result) ? "success" : "fail");
        return (result);
      }
    }

    // Get enumerator
    public new GlobalPoolEnumerator GetEnumerator()
    {
      using (DmsRecorder.RecordScope(Reasons.LowLevelApi, OpCodes.SaperionCollectionsModule.GetEnumerator, ""))
      {
        // As with the other collections, the scope records only the creation of the typed
        // enumerator.
        return new GlobalPoolEnumerator(this);
      }
    }
  }
}

/*
 * Wraps one late-bound global pool object so that every read, write and action goes through the
 * base class's by-name property access or Invoke. Each call runs inside a recorder scope tagged
 * with a GlobalPoolModule opcode and a get, set or empty detail, and the value handed back is
 * recorded on that scope before the caller sees it. The linked server pool is wrapped on the way
 * out and converted back with AsNativeInterface on the way in.
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Saperion;
using OpCodes = Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    public class GlobalPool : LateBoundComObject, IGlobalPool, IDisposable
    {
        /// <summary>
        /// Passes the native object to the base class unchecked; CreateObject is the path that
        /// turns a null native object into a null wrapper instead.
        /// </summary>
        public GlobalPool(object o) : base(o) { }

        public string Condition
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.GlobalPoolModule.Condition, "get"))
                {
                    // The cast throws if the property yields anything but a string or null; using
                    // still disposes the scope, but no return value is recorded.
                    var res = (string)this["Condition"];
                    scope.SetScopeReturnValue(res);
                    return res;
                }
            }
            set
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.GlobalPoolModule.Condition, "set"))
                {
                    // The value is recorded before the write, so a write that throws still leaves
                    // the attempted value in the trace.
                    scope.SetScopeReturnValue(value);
                    this["Condition"] = value;
                }
            }
        }

        public bool Default
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.GlobalPoolModule.Default, "get"))
                {
                    var res = (bool)this["Default"];
                    scope.SetScopeReturnValue(res);
                    return res;
                }
            }
            set
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.GlobalPoolModule.Default, "set"))
                {
                    scope.SetScopeReturnValue(value);
                    this["Default"] = value;
                }
            }
        }

        public string Name
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.GlobalPoolModule.Name, "get"))
                {
                    var res = (string)this["Name"];
                    scope.SetScopeReturnValue(res);
                    return res;
                }
            }
            set
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.GlobalPoolModule.Name, "set"))
                {
                    scope.SetScopeReturnValue(value);
                    this["Name"] = value;
                }
            }
        }

        public IServerPool Pool
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.GlobalPoolModule.Pool, "get"))
                {
                    // ServerPool wraps the raw property value, and the scope records only success
                    // or fail, depending on whether a wrapper came back, rather than the object
                    // itself.
                    var res = ServerPool.CreateObject(this["Pool"]);
                    scope.SetScopeReturnValue(res != null ? "success" : "fail");
                    return res;
                }
            }
            set
            {
                using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.GlobalPoolModule.Pool, "set"))
                {
                    // Unlike the other setters, nothing is recorded as the scope's value here; the
                    // caller's wrapper is converted by AsNativeInterface before assignment.
                    this["Pool"] = AsNativeInterface(value);
                }
            }
        }

        public string Server
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.GlobalPoolModule.Server, "get"))
                {
                    var res = (string)this["Server"];
                    scope.SetScopeReturnValue(res);
                    return res;
                }
            }
        }

        public bool Refresh()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.GlobalPoolModule.Refresh, ""))
            {
                // Unboxing to bool throws when the invoked method returns null or a non-bool
                // value, and the scope then ends with no recorded result.
                var res = (bool)this.Invoke("Refresh");
                scope.SetScopeReturnValue(res);
                return res;
            }
        }

        public bool Delete()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.GlobalPoolModule.Delete, ""))
            {
                var res = (bool)this.Invoke("Delete");
                scope.SetScopeReturnValue(res);
                return res;
            }
        }

        /// <summary>
        /// Returns null for a null native object rather than a wrapper around null, so callers can
        /// test the result directly.
        /// </summary>
        internal static IGlobalPool CreateObject(object o)
        {
            if (o == null)
            {
                return null;
            }
            return new GlobalPool(o);
        }
    }
}

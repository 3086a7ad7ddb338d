/*
 * Wraps one late-bound storage medium object, exposing its size, state and identity readings and
 * its maintenance actions such as copy, paste, scan, reorganize, eject and unmount. Every member
 * reads a property by name or calls Invoke on the base class inside a recorder scope tagged with a
 * SaperionMediaModule opcode, then records the result on that scope before returning it. Overloads
 * that take options share one opcode and carry their arguments in the scope's detail text, so the
 * trace tells them apart. CreateObject and CreateObjectAsObj build wrappers for non-null native
 * objects and return null otherwise.
 */
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Saperion;
using OpCodes = Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    public class Medium : LateBoundComObject, IMedium
    {
        /// <summary>
        /// Stores the native object without checking it; the two factory methods at the end are the
        /// paths that turn null into a null result.
        /// </summary>
        public Medium(object o) : base(o) { }

        public string Name
        {
            get
            {
                // Getter-only members pass an empty detail instead of get; only ReadOnly, which
                // also has a setter, separates get from set in its detail.
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.Name, ""))
                {
                    var res = (string)this["Name"];
                    scope.SetScopeReturnValue(res);
                    return res;
                }
            }
        }

        public int ObjectCount
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.ObjectCount, ""))
                {
                    // Unboxing to int throws if the property comes back null or as another boxed
                    // numeric type such as short or long, so the automation property must yield
                    // exactly an int.
                    var res = (int)this["ObjectCount"];
                    scope.SetScopeReturnValue(res);
                    return res;
                }
            }
        }

        public bool ReadOnly
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.ReadOnly, "get"))
                {
                    var res = (bool)this["ReadOnly"];
                    scope.SetScopeReturnValue(res);
                    return res;
                }
            }
            set
            {
                // The new value goes into the detail's format arguments rather than into
                // SetScopeReturnValue, so it is handed to the recorder before the write runs,
                // whether or not the write then succeeds.
                using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.ReadOnly, "set={0}", value))
                {
                    this["ReadOnly"] = value;
                }
            }
        }

        public bool Removable
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.Removable, ""))
                {
                    var res = (bool)this["Removable"];
                    scope.SetScopeReturnValue(res);
                    return res;
                }
            }
        }

        public int SizeMb
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.SizeMb, ""))
                {
                    // The automation property is read under the name SizeMB exactly as written
                    // here; FreeMb and UsedMb likewise read FreeMB and UsedMB.
                    var res = (int)this["SizeMB"];
                    scope.SetScopeReturnValue(res);
                    return res;
                }
            }
        }

        public string Type
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.Type, ""))
                {
                    var res = (string)this["Type"];
                    scope.SetScopeReturnValue(res);
                    return res;
                }
            }
        }

        public string Uid
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.Uid, ""))
                {
                    var res = (string)this["Uid"];
                    scope.SetScopeReturnValue(res);
                    return res;
                }
            }
        }

        public bool Buffered
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.Buffered, ""))
                {
                    var res = (bool)this["Buffered"];
                    scope.SetScopeReturnValue(res);
                    return res;
                }
            }
        }

        public int ClusterSize
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.ClusterSize, ""))
                {
                    var res = (int)this["ClusterSize"];
                    scope.SetScopeReturnValue(res);
                    return res;
                }
            }
        }

        public string CreationDate
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.CreationDate, ""))
                {
                    // Returned as the raw string the automation object supplies, with no date
                    // parsing; the time of day comes separately from CreationTime.
                    var res = (string)this["CreationDate"];
                    scope.SetScopeReturnValue(res);
                    return res;
                }
            }
        }

        public string CreationTime
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.CreationTime, ""))
                {
                    var res = (string)this["CreationTime"];
                    scope.SetScopeReturnValue(res);
                    return res;
                }
            }
        }

        public int FreeMb
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.FreeMb, ""))
                {
                    var res = (int)this["FreeMB"];
                    scope.SetScopeReturnValue(res);
                    return res;
                }
            }
        }

        public int UsedMb
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.UsedMb, ""))
                {
                    var res = (int)this["UsedMB"];
                    scope.SetScopeReturnValue(res);
                    return res;
                }
            }
        }

        public bool Copy()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.Copy, ""))
            {
                // Each action returns the invoked method's result unboxed to bool; a null or
                // non-bool result throws, and the scope then ends without a recorded value.
                var res = (bool)this.Invoke("Copy");
                scope.SetScopeReturnValue(res);
                return res;
            }
        }

        public bool Delete()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.Delete, ""))
            {
                var res = (bool)this.Invoke("Delete");
                scope.SetScopeReturnValue(res);
                return res;
            }
        }

        public bool Delete(bool bFullErase)
        {
            // Shares the Delete opcode with the parameterless overload; the detail reads FullErase
            // only when bFullErase is true and is empty otherwise, so a false call traces the same
            // as Delete().
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.Delete, bFullErase ? "FullErase" : string.Empty))
            {
                // The flag is always forwarded as an argument, so the automation object receives
                // an explicit false rather than whatever the parameterless call uses.
                var res = (bool)this.Invoke("Delete", bFullErase);
                scope.SetScopeReturnValue(res);
                return res;
            }
        }

        public bool Dump()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.Dump, ""))
            {
                var res = (bool)this.Invoke("Dump");
                scope.SetScopeReturnValue(res);
                return res;
            }
        }

        public bool Eject()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.Eject, ""))
            {
                var res = (bool)this.Invoke("Eject");
                scope.SetScopeReturnValue(res);
                return res;
            }
        }

        public bool Hash()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.Hash, ""))
            {
                var res = (bool)this.Invoke("Hash");
                scope.SetScopeReturnValue(res);
                return res;
            }
        }

        public bool Paste()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.Paste, ""))
            {
                var res = (bool)this.Invoke("Paste");
                scope.SetScopeReturnValue(res);
                return res;
            }
        }

        public bool Reorganize(int reorgType)
        {
            // The reorganize type is logged only as its number, so reorgType 3 fills the detail
            // with 3; its meaning is left to the automation object.
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.Reorganize, "{0}", reorgType))
            {
                var res = (bool)this.Invoke("Reorganize", reorgType);
                scope.SetScopeReturnValue(res);
                return res;
            }
        }

        public bool Reorganize(int reorgType, int maxFreeSpace)
        {
            // Both arguments appear comma-separated in the detail, so reorgType 2 with
            // maxFreeSpace 500 gives 2,500, which tells this overload apart from the one-argument
            // call under the same opcode.
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.Reorganize, "{0},{1}", reorgType, maxFreeSpace))
            {
                var res = (bool)this.Invoke("Reorganize", reorgType, maxFreeSpace);
                scope.SetScopeReturnValue(res);
                return res;
            }
        }

        public bool Scan()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.Scan, ""))
            {
                var res = (bool)this.Invoke("Scan");
                scope.SetScopeReturnValue(res);
                return res;
            }
        }

        public bool Scan(bool bFullScan)
        {
            // As with Delete, a false bFullScan leaves the detail empty, so the trace matches the
            // parameterless Scan even though false is passed to the object.
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.Scan, bFullScan ? "FullScan" : string.Empty))
            {
                var res = (bool)this.Invoke("Scan", bFullScan);
                scope.SetScopeReturnValue(res);
                return res;
            }
        }

        public bool Unmount()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaperionMediaModule.Unmount, ""))
            {
                var res = (bool)this.Invoke("Unmount");
                scope.SetScopeReturnValue(res);
                return res;
            }
        }

        /// <summary>
        /// Returns null for a null native object instead of wrapping it, so callers can test for a
        /// missing medium directly.
        /// </summary>
        internal static IMedium CreateObject(object o)
        {
            if (o == null)
            {
                return null;
            }
            return new Medium(o);
        }

        /// <summary>
        /// Keeps the same null rule as CreateObject, but its return type is object rather than
        /// IMedium.
        /// </summary>
        internal static object CreateObjectAsObj(object o)
        {
            if (o == null)
            {
                return null;
            }
            return new Medium(o);
        }
    }
}

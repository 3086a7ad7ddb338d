/*
 * Wraps a storage cache object and records each property read, property write and method call as a
 * low-level DmsRecorder scope. Every member opens a scope with its own opcode, makes the
 * late-bound call, stores the result on the scope and returns it. Setters have no result, so they
 * put the new value in the scope text instead. Because each scope sits in a using block it is
 * closed even when the call throws, and in that case no return value is recorded.
 */
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    public class Cache : LateBoundComObject, ICache
    {
        public Cache(object o)
            : base(o)
        {
        }

        #region ICache Members

        public string Name
        {
            get
            {
                using (IRecorderScope scope = DmsRecorder.RecordScope(
                                                          Reasons.LowLevel,
                                                          OpCodes.SaperionCachesModule.Name))
                {
                    // The cast to string gives null for a null result, whereas the int and bool
                    // getters below unbox and throw on null.
                    var retVal = (string)this["Name"];
                    scope.SetScopeReturnValue(retVal);
                    return retVal;
                }
            }
        }

        public int ObjectCount
        {
            get
            {
                using (IRecorderScope scope = DmsRecorder.RecordScope(
                    Reasons.LowLevel,
                    OpCodes.SaperionCachesModule.ObjectCount))
                {
                    // Unboxing to int throws InvalidCastException if the object returns a
                    // different numeric type, such as a boxed short.
                    var retVal = (int)this["ObjectCount"];
                    scope.SetScopeReturnValue(retVal);
                    return retVal;
                }
            }
        }

        public int SpaceUsed
        {
            get
            {
                using (IRecorderScope scope = DmsRecorder.RecordScope(
                    Reasons.LowLevel,
                    OpCodes.SaperionCachesModule.SpaceUsed))
                {
                    var retVal = (int)this["SpaceUsed"];
                    scope.SetScopeReturnValue(retVal);
                    return retVal;
                }
            }
        }

        public bool Default
        {
            get
            {
                using (IRecorderScope scope = DmsRecorder.RecordScope(
                    Reasons.LowLevel,
                    OpCodes.SaperionCachesModule.Default))
                {
                    var retVal = (bool)this["Default"];
                    scope.SetScopeReturnValue(retVal);
                    return retVal;
                }
            }

            set
            {
                // The setter keeps no scope variable because there is no return value to record.
                // The value is written into the scope text, so setting true records set=True.
                using (DmsRecorder.RecordScope(
                    Reasons.LowLevel,
                    OpCodes.SaperionCachesModule.Default, "set={0}", value))
                {
                    this["Default"] = value;
                }
            }
        }

        public string MediaList
        {
            get
            {
                using (IRecorderScope scope = DmsRecorder.RecordScope(
                    Reasons.LowLevel,
                    OpCodes.SaperionCachesModule.MediaList))
                {
                    // The media list is kept as a single string; any structure inside it is left
                    // to the object.
                    var retVal = (string)this["MediaList"];
                    scope.SetScopeReturnValue(retVal);
                    return retVal;
                }
            }
            set
            {
                using (DmsRecorder.RecordScope(
                    Reasons.LowLevel,
                    OpCodes.SaperionCachesModule.MediaList, "set={0}", value))
                {
                    this["MediaList"] = value;
                }
            }
        }

        public bool Commit()
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                    Reasons.LowLevel,
                    OpCodes.SaperionCachesModule.Commit))
            {
                // The bool is passed back unchanged; a result that is not a bool makes the
                // unboxing throw inside the scope, so nothing is recorded as the return value.
                var retVal = (bool) Invoke("Commit");
                scope.SetScopeReturnValue(retVal);
                return retVal;
            }
        }

        public bool Delete()
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                    Reasons.LowLevel,
                    OpCodes.SaperionCachesModule.Delete))
            {
                var retVal = (bool) Invoke("Delete");
                scope.SetScopeReturnValue(retVal);
                return retVal;
            }
        }

        public bool Refresh()
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                                    Reasons.LowLevel,
                                    OpCodes.SaperionCachesModule.Refresh))
            {
                // Same pattern as Commit and Delete: one opcode per operation, with the bool
                // result recorded before it is returned.
                var retVal = (bool) Invoke("Refresh");
                scope.SetScopeReturnValue(retVal);
                return retVal;
            }
        }

        #endregion

        /// <summary>
        /// Create a wrapper for the COM object
        /// </summary>
        /// <param name="o">The com object to wrap</param>
        /// <returns>The wrapper object</returns>
        static internal ICache CreateObject(object o)
        {
            // Null input gives null output, so a missing cache is never wrapped.
            if (o == null)
            {
                return null;
            }
            return new Cache(o);
        }
    }
}

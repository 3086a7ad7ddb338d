/*
 * Wraps a storage drive object. It exposes the drive's settings, state and current medium, and
 * runs delete, format, refresh and reorganize operations on it. Every member follows the same
 * recording pattern: it opens a DmsRecorder scope with the member's opcode, makes the late-bound
 * call, stores the result on the scope and then returns it. Overloads write their arguments into
 * the scope text so that calls with different parameters can be told apart in the record. The
 * current medium is wrapped through Medium.CreateObject, and CreateObject turns a raw drive object
 * into this wrapper.
 */
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    public class Drive : LateBoundComObject, IDrive
    {
        public Drive(object o)
            : base(o)
        {
        }

        #region the public interface of IDrive

        public string       Name
        {
            get
            {
                using (IRecorderScope scope = DmsRecorder.RecordScope(
                                                              Reasons.LowLevel,
                                                              OpCodes.SaperionDrivesModule.Name))
                {
                    // The property name string is sent exactly as written here, in lower case, and
                    // the same holds for path below.
                    var retVal = (string) this["name"];
                    scope.SetScopeReturnValue(retVal);
                    return retVal;
                }
            }

        }

        public string Path
        {
            get
            {
                // Getter and setter share the Path opcode, so the scope text get or set={0} tells
                // reads apart from writes.
                using (IRecorderScope scope = DmsRecorder.RecordScope(
                    Reasons.LowLevel,
                    OpCodes.SaperionDrivesModule.Path, "get"))
                {
                    var retVal = (string) this["path"];
                    scope.SetScopeReturnValue(retVal);
                    return retVal;
                }
            }

            set
            {
                using (DmsRecorder.RecordScope(
                    Reasons.LowLevel,
                    OpCodes.SaperionDrivesModule.Path, "set={0}", value))
                {
                    this["path"] = value;
                }
            }
        }

        public bool         HasMedium
        {
            get
            {
                using (IRecorderScope scope = DmsRecorder.RecordScope(
                                                              Reasons.LowLevel,
                                                              OpCodes.SaperionDrivesModule.HasMedium))
                {
                    var retVal = (bool) this["HasMedium"];
                    scope.SetScopeReturnValue(retVal);
                    return retVal;
                }
            }
        }

        public int          State
        {
            get
            {
                using (IRecorderScope scope = DmsRecorder.RecordScope(
                    Reasons.LowLevel,
                    OpCodes.SaperionDrivesModule.State))
                {
                    // State is returned as the raw int from the object; its values are not
                    // interpreted here.
                    var retVal = (int) this["State"];
                    scope.SetScopeReturnValue(retVal);
                    return retVal;
                }
            }
        }




        public string       Address
        {
            get
            {
                using (IRecorderScope scope = DmsRecorder.RecordScope(
                    Reasons.LowLevel,
                    OpCodes.SaperionDrivesModule.Address, "get"))
                {
                    // As with Path, the get text separates reads from writes recorded under the
                    // one Address opcode.
                    var retVal = (string)this["Address"];
                    scope.SetScopeReturnValue(retVal);
                    return retVal;
                }
            }

            set
            {
                using (DmsRecorder.RecordScope(
                    Reasons.LowLevel,
                    OpCodes.SaperionDrivesModule.Address, "set={0}", value))
                {
                    this["Address"] = value;
                }
            }
        }


        public bool         Formattable
        {
            get
            {
                using (IRecorderScope scope = DmsRecorder.RecordScope(
                    Reasons.LowLevel,
                    OpCodes.SaperionDrivesModule.Formattable))
                {
                    var retVal = (bool)this["Formattable"];
                    scope.SetScopeReturnValue(retVal);
                    return retVal;
                }
            }
        }


        public bool         IsRemovable
        {
            get
            {
                using (IRecorderScope scope = DmsRecorder.RecordScope(
                    Reasons.LowLevel,
                    OpCodes.SaperionDrivesModule.IsRemovable))
                {
                    var retVal = (bool)this["IsRemovable"];
                    scope.SetScopeReturnValue(retVal);
                    return retVal;
                }
            }
        }

        public string Jukebox
        {
            get
            {
                using (IRecorderScope scope = DmsRecorder.RecordScope(
                    Reasons.LowLevel,
                    OpCodes.SaperionDrivesModule.Jukebox))
                {
                    var retVal = (string)this["Jukebox"];
                    scope.SetScopeReturnValue(retVal);
                    return retVal;
                }
            }
        }

        public IMedium      Medium
        {
            get
            {
                using (IRecorderScope scope = DmsRecorder.RecordScope(
                    Reasons.LowLevel,
                    OpCodes.SaperionDrivesModule.Medium))
                {
                    // The raw medium is fetched first so that the scope can record success or fail
                    // instead of the object itself.
                    object medium = this["Medium"];
                    scope.SetScopeReturnValue(medium!=null ? "success": "fail");
                    // The name is fully qualified because, inside Drive, Medium refers to this
                    // property and not to the type, so a bare Medium.CreateObject would not
                    // resolve to the type's factory.
                    return Torderel.PeldeRel.Shared.Saperion.LowLevel.Api.Medium.CreateObject(medium);
                }
            }
        }

        public int          SizeMb
        {
            get
            {
                using (IRecorderScope scope = DmsRecorder.RecordScope(
                    Reasons.LowLevel,
                    OpCodes.SaperionDrivesModule.SizeMb))
                {
                    // The size is returned exactly as reported by the object, without any
                    // conversion.
                    var retVal = (int)this["SizeMb"];
                    scope.SetScopeReturnValue(retVal);
                    return retVal;
                }
            }
        }

        public string       Type
        {
            get
            {
                using (IRecorderScope scope = DmsRecorder.RecordScope(
                                                              Reasons.LowLevel,
                                                              OpCodes.SaperionDrivesModule.Type))
                {
                    // Because this property is named Type, it hides System.Type within Drive's
                    // members, so any code here that needs the reflection type must qualify it.
                    var retVal = (string) this["Type"];
                    scope.SetScopeReturnValue(retVal);
                    return retVal;
                }
            }
        }

        // the methods
        public bool         Delete()
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                    Reasons.LowLevel,
                    OpCodes.SaperionDrivesModule.Delete))
            {
                // The result is recorded before it is returned. The wrapper stays usable
                // afterwards, because only Dispose clears the held instance.
                var retVal = (bool) Invoke("Delete");
                scope.SetScopeReturnValue(retVal);
                return retVal;
            }
        }


        public bool         Format(string name)
        {
            // The name alone becomes the scope text, so Format("VOL1") records VOL1.
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                        Reasons.LowLevel,
                        OpCodes.SaperionDrivesModule.Format, name))
            {
                var retVal = (bool) Invoke("Format", name);
                scope.SetScopeReturnValue(retVal);
                return retVal;
            }
        }

        public bool         Format(string name, int sizeMb)
        {
            // Each overload logs every argument it passes, separated by commas: Format("VOL1",
            // 650) records VOL1,650.
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                        Reasons.LowLevel,
                        OpCodes.SaperionDrivesModule.Format, "{0},{1}", name, sizeMb))
            {
                var retVal = (bool) Invoke("Format", name, sizeMb);
                scope.SetScopeReturnValue(retVal);
                return retVal;
            }
        }
        public bool         Format(string name, int sizeMb, bool bSafeFormat)
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                        Reasons.LowLevel,
                        OpCodes.SaperionDrivesModule.Format, "{0},{1},{2}", name, sizeMb, bSafeFormat))
            {
                // The arguments go positionally, so the object receives the name, the size and the
                // safe-format flag in that order.
                var retVal = (bool) Invoke("Format", name, sizeMb, bSafeFormat);
                scope.SetScopeReturnValue(retVal);
                return retVal;
            }
        }

        public bool         FormatMediumCopy(bool bMirror, bool bImmediate)
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.LowLevel,
                OpCodes.SaperionDrivesModule.FormatMediumCopy, "{0},{1}", bMirror, bImmediate))
            {
                // Both flags are logged in order, so bMirror true with bImmediate false records
                // True,False.
                var retVal = (bool) Invoke("FormatMediumCopy", bMirror, bImmediate);
                scope.SetScopeReturnValue(retVal);
                return retVal;
            }
        }
        public bool         Refresh()
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                                    Reasons.LowLevel,
                                    OpCodes.SaperionDrivesModule.Refresh))
            {
                var retVal = (bool) Invoke("Refresh");
                scope.SetScopeReturnValue(retVal);
                return retVal;
            }
        }
        public bool         Reorganize(int reorgType)
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.LowLevel,
                OpCodes.SaperionDrivesModule.Reorganize, "{0}", reorgType))
            {
                // reorgType is passed as an int that the object interprets; this code only logs
                // it.
                var retVal = (bool) Invoke("Reorganize", reorgType);
                scope.SetScopeReturnValue(retVal);
                return retVal;
            }
        }
        public bool         Reorganize(int reorgType, int freeSpace)
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.LowLevel,
                OpCodes.SaperionDrivesModule.Reorganize, "{0},{1}", reorgType, freeSpace))
            {
                // For example, Reorganize(2, 100) records 2,100 and passes both values through
                // unchanged.
                var retVal = (bool) Invoke("Reorganize", reorgType, freeSpace);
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
        static internal IDrive CreateObject(object o)
        {
            if (o == null)
            {
                // Null input gives null output, so an absent drive is never wrapped.
                return null;
            }
            return new Drive(o);
        }
    }
}

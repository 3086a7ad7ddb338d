/*
 * Holds a per-key tally: a fixed key, a count that starts at zero and a last-call timestamp. Each
 * read and write runs inside a Tracer scope at Level.All, and the getters also record the value
 * they return. The constructor sets the key once and it can't change afterwards. The count and the
 * timestamp are plain read-write values with no validation, so callers own any counting or time
 * logic.
 */
#region

using System;
using Torderel.Framework.Controls;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.Windows.Controls;

#endregion

namespace PeldeRel.Notification.Presentation
{
    /// <summary>
    /// Class ProcessingData
    /// </summary>
    internal sealed class ProcessingData
    {

        #region Felder

        /// <summary>
        /// Schlüssel
        /// </summary>
        private string key;

        /// <summary>
        /// Anzahl Dateien
        /// </summary>
        private int count;

        /// <summary>
        /// Letzter Aufruf
        /// </summary>
        private DateTime lastCallDateTime;

        #endregion

        #region Konstruktor

        /// <summary>
        /// ProcessingData
        /// </summary>
        /// <param name="key">Schlüssel</param>
        /// <param name="initialLastCallDateTime">Initialer letzter Aufruf</param>
        public ProcessingData(string key, DateTime initialLastCallDateTime)
        {
            using (Tracer.TraceMethod(Level.All))
            {

                this.key = key;
                this.lastCallDateTime = initialLastCallDateTime;
                // The count is never taken from the caller: every new entry starts at zero, while
                // the timestamp is supplied by the caller.
                this.count = 0;
            }
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <value>The key.</value>
        public string Key
        {
            get
            {
                using (var tracer = Tracer.TraceMethod(Level.All))
                {

                    // The value is handed to the tracer before it is returned, so the trace shows
                    // what the getter produced; the other getters repeat this pattern.
                    tracer.SetMethodReturnValue(this.key);
                    return this.key;
                }
            }
        }

        /// <summary>
        /// Gets or sets the count.
        /// </summary>
        /// <value>The count.</value>
        public int Count
        {
            get
            {
                using (var tracer = Tracer.TraceMethod(Level.All))
                {

                    tracer.SetMethodReturnValue(this.count);
                    return this.count;
                }
            }
            set
            {
                // Any int is accepted, including negative values; the setter neither checks a
                // range nor compares with the old value.
                using (Tracer.TraceMethod(Level.All, value))
                {

                    this.count = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the last call date time.
        /// </summary>
        /// <value>The last call date time.</value>
        public DateTime LastCallDateTime
        {
            get
            {
                using (var tracer = Tracer.TraceMethod(Level.All))
                {

                    tracer.SetMethodReturnValue(this.lastCallDateTime);
                    return this.lastCallDateTime;
                }
            }
            set
            {
                using (Tracer.TraceMethod(Level.All, value))
                {

                    // Assigning a timestamp only stores it; nothing orders it against the previous
                    // value.
                    this.lastCallDateTime = value;
                }
            }
        }

        #endregion
    }
}

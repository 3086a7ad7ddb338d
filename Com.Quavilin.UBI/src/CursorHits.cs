/*
 * Holds the hit figures of one query as read-only values. The assembly-internal constructor sets
 * them once and the getters return them unchanged.
 */
using System;

namespace Com.Quavilin.UBI {
    using nint = System.IntPtr;

    public class CursorHits {

        // Hits          : Absolute number of total hits for a query.
        private int hits;

        // InPercent     : Relative number of hits (hits divided by 'Available').
        // The value is between 0 and 100.
        private int inPercent;

        // Available     : Number of documents available for a query.
        // Example: The archive has 1000 documents. So Available is 1000.
        // If a query has 100 hits, then InPercent is 10.
        private int available;

        /// <summary>
        /// Stores the values exactly as given. inPercent is not derived from hits and available
        /// here, and no range is checked.
        /// </summary>
        internal CursorHits(int hits, int inPercent, int available) {
            this.hits = hits;
            this.inPercent = inPercent;
            this.available = available;
        }
        public int getHits() {
            return hits;
        }

        public int getInPercent() {
            return inPercent;
        }

        public int getAvailable() {
            return available;
        }
    }
}

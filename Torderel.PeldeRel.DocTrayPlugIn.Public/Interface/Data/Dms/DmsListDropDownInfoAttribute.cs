/*
 * Marks a property of a list entry as a column of the masks' drop-down lists: its position, whether
 * it shows, is sorted by (in which order) and how typing searches it.
 */
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DmsListDropDownInfoAttribute : Attribute
    {
        public DmsDropDownSearchStrategy SearchStrategy { get; set; }

        public int Position { get; set; }

        public bool Sort { get; set; }

        public int SortPosition { get; set; }

        public bool Visible { get; set; }
    }
}

/*
 * A cell of a report list row: the position of its column, its value and the value's type.
 */
using System;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    public class ReportListColumnValue
    {
        public int Position { get; set; }

        public object Value { get; set; }

        public Type ValueType { get; set; }
    }
}

/*
 * A column of a report list: its position, title, the type of its values and a tag of the caller.
 */
using System;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    public class ReportListColumnHeader
    {
        public int Position { get; set; }

        public string Title { get; set; }

        public Type DataType { get; set; }

        public object Tag { get; set; }
    }
}

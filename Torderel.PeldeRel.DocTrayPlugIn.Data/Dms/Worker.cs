/*
 * An employee of a client's company (see IWorker), as the data access reads it: the company's list
 * entry with the row's id.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Data.Employee;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public class Worker : DmsBaseField, IWorker
    {
        public string SysRowId { get; set; }
    }
}

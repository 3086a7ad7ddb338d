/*
 * An employee who works for a client, as the index mask lists him.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Employee
{
    public interface IWorker : IDmsBaseField
    {
        string SysRowId { get; }
    }
}

/*
 * Turns the task creator's command-line arguments into argument groups.
 */
using System.Collections.Generic;

namespace Torderel.TaskCreator.Interfaces
{
    public interface IConsoleArgumentService
    {
        IList<IArgumentDataCollection> GetArgumentDataCollectionListFromArray(string[] array);
    }
}

/*
 * Reads the argument groups of a task from a JSON task configuration file.
 */
using System.Collections.Generic;

namespace Torderel.TaskCreator.Interfaces
{
    public interface ITaskKonfigurationService
    {
        List<IArgumentDataCollection> GetArgumentDataCollectionListFromKonfig(string konfigPath);
    }
}

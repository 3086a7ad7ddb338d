/*
 * Looks up argument groups by command and arguments by name in a task's argument groups.
 */
using System.Collections.Generic;

namespace Torderel.TaskCreator.Interfaces
{
    public interface ITaskPropertyService
    {
        IList<IArgumentDataCollection> GetListOfArgumentDataCollectionForCommand(string command, IList<IArgumentDataCollection> argumentDataCollectionList);

        IList<IArgumentData> SearchArgumentInArgumentDataCollectionList(string argument, IList<IArgumentDataCollection> argumentDataCollectionList);

        bool CheckIfArgumentExistsOnlyOnceInArgumentDataCollectionList(string argument, IList<IArgumentDataCollection> argumentDataCollectionList);
    }
}

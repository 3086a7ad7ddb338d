/*
 * Searches the argument groups built from the configuration. The command filter keeps groups whose
 * command name contains the given text, ignoring case. The argument search walks every group and
 * collects each argument whose name matches exactly, returning new ArgumentData objects that carry
 * the match's name and values. The uniqueness check counts the results of that search, and the
 * task services use it to reject an argument that is missing or repeated.
 */
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.TaskCreator.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torderel.TaskCreator.Business.TaskPropertyService
{
    [Service(typeof(ITaskPropertyService))]
    public class TaskPropertyService : ITaskPropertyService
    {
        public IList<IArgumentDataCollection> GetListOfArgumentDataCollectionForCommand(string command, IList<IArgumentDataCollection> argumentDataCollectionList)
        {
            // Groups with a null CommandName are dropped first, so ToLower never runs on them. The
            // test is a substring match, so "Run" also keeps a group named "ReRun".
            return argumentDataCollectionList.Where(y => y.CommandName != null).Where(x => x.CommandName.ToLower().Contains(command.ToLower())).ToList();
        }

        public IList<IArgumentData> SearchArgumentInArgumentDataCollectionList(string argument, IList<IArgumentDataCollection> argumentDataCollectionList)
        {
            var argumentList = new List<ArgumentData>();

            // Unlike the command filter, this comparison is exact and case-sensitive.
            var collector = argumentDataCollectionList.Select(x => x.ArgumentList.Where(y => y.ArgumentName.Equals(argument))).ToList();

            foreach (var argumentLists in collector)
            {
                foreach (var argumentInCollector in argumentLists)
                {
                    var argumentData = new ArgumentData();
                    argumentData.ArgumentName = argumentInCollector.ArgumentName;
                    argumentData.ArgumentValues = argumentInCollector.ArgumentValues;
                    argumentList.Add(argumentData);
                }
            }

            return argumentList.ToList<IArgumentData>();
        }

        public bool CheckIfArgumentExistsOnlyOnceInArgumentDataCollectionList(string argument, IList<IArgumentDataCollection> argumentDataCollectionList)
        {
            var argumentCount = this.SearchArgumentInArgumentDataCollectionList(argument, argumentDataCollectionList).Count;

            // Zero matches and two or more matches both give false, so callers cannot tell a
            // missing argument from a repeated one.
            if (argumentCount == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

    }
}

/*
 * Exception thrown when no task definitions were found, so that the run is reported as failed.
 */
using System;

namespace Torderel.TaskCreator.Workflow.Exceptions
{
    public class EmptyArgumentDataCollectionList:Exception
    {

        public EmptyArgumentDataCollectionList(): base()
        {

        }

        public EmptyArgumentDataCollectionList(string message) : base(message)
        {

        }
    }
}

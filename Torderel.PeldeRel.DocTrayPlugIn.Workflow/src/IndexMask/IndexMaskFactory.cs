/*
 * Creates one shared IndexMaskPresentation for the first work item passed in and returns that same
 * instance on every later call, whatever work item is given.
 */
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.IndexMask
{
  internal static class IndexMaskFactory
  {
    private static IndexMaskPresentation indexMaskPresentation;

    internal static IndexMaskPresentation GetInstance(WorkItem workItem)
    {
      if (indexMaskPresentation == null)
        indexMaskPresentation = new IndexMaskPresentation(workItem);
      return indexMaskPresentation;
    }

  }
}

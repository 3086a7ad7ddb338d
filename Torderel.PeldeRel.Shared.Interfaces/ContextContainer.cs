/*
 * The context a DMS workflow hands on with a document, as ContextContainerSerializer reads it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    public class ContextContainer : IContextContainer
    {
        public ApplicationContext Application { get; set; }

        public WorkflowContext Workflow { get; set; }

        public string ResponsibleEmployee { get; set; }
    }
}

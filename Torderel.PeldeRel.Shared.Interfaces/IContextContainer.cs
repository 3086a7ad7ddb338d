/*
 * The context a DMS workflow hands on with a document, e.g. to the archive client's index mask
 * that opens for it: the application and the workflow it comes from, and the responsible employee
 * it names.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    public interface IContextContainer
    {
        ApplicationContext Application { get; }

        WorkflowContext Workflow { get; }

        string ResponsibleEmployee { get; }
    }
}

/*
 * Issue kinds for a unique document ID, with None as the zero default.
 */
namespace Torderel.PeldeRel.DQTool.PlugIn.UniqueDocId.Business
{
    /// <summary>
    /// Kinds of issues a unique document id can have.
    /// </summary>
    internal enum IssueType
    {
        None = 0,
        MultipleUID = 1,
        EmptyUID = 2,
        NotCorrectUID = 3,
    }
}

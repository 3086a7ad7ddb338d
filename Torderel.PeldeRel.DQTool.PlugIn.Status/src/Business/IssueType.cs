/*
 * Gives why a status hit is an issue; StatusPrinciples maps NotExistingState and InactiveState to
 * issue keys and error texts, and None to neither.
 */
namespace Torderel.PeldeRel.DQTool.PlugIn.Status.Business
{
    public enum IssueType : int
    {
        /// <summary>
        /// No issue
        /// </summary>
        None = 0,

        /// <summary>
        /// Indicates that the status does not exist in the N_TABLE
        /// </summary>
        NotExistingState = 1,

        /// <summary>
        /// Indicates that the status is inactive in the N_TABLE
        /// </summary>
        InactiveState = 2,
    }
}

/*
 * ICommandLineManager of the app components.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer
{
    /// <summary>
    /// Each operation comes as a pair: one overload without arguments and one that takes the
    /// command-line arguments.
    /// </summary>
    public interface ICommandLineManager
    {
        DataTransferOptions CreateDataTransferOptions();
        DataTransferOptions CreateDataTransferOptions(string[] commandLineArgs);
        /// <summary>
        /// Returns a bool that says whether the given arguments form a valid command line.
        /// </summary>
        bool IsCommandLineValid(string[] commandLineArgs);
        bool RunBatch();
        bool RunBatch(string[] commandLineArgs);
        bool ShowHelp();
        bool ShowHelp(string[] commandLineArgs);
    }
}

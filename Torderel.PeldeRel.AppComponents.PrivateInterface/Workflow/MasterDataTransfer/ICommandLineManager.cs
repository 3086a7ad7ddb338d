/*
 * ICommandLineManager of the app components.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using System;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer
{
    public interface ICommandLineManager
    {
        DataTransferOptions CreateDataTransferOptions();
        DataTransferOptions CreateDataTransferOptions(string[] commandLineArgs);
        bool IsCommandLineValid(string[] commandLineArgs);
        bool RunBatch();
        bool RunBatch(string[] commandLineArgs);
        bool ShowHelp();
        bool ShowHelp(string[] commandLineArgs);
    }
}

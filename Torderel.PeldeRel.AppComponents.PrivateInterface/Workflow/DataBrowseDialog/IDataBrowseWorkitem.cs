/*
 * IDataBrowseWorkitem of the app components.
 */
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.Interfaces.Business.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.Interfaces.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel.Application;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DataBrowseDialog
{
    public interface IDataBrowseWorkitem
    {
        void ShowDataBrowseDialog(ref BrowseDialogContextInfo contextInfo);
        string Filter { get; set; }
        string TitleBar { get; set; }
        string TooManyRecordsFoundText { get; set; }
        IList<object> BrowseList { get; }
        void RefreshData(string filter);
        void SetSelectedDataRow(object selectedData);
    }
}

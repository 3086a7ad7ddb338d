/*
 * What a picker dialog of the app components is asked for and answers: the context it is opened
 * in, a record that narrows the rows (such as the client whose orders are shown) with its type, the
 * highest number of rows it shows (more ask the user to narrow the search), and the record the user
 * chose with its type.
 */
using System;

namespace Torderel.PeldeRel.AppComponents.Interfaces.DataBrowseDialog
{
    public class BrowseDialogContextInfo
    {
        public AllowedContexts SearchContext { get; set; }

        public object FilterDto { get; set; }

        public Type FilterDtoType { get; set; }

        public int CountThreshold { get; set; } = 500;

        public object ResultDto { get; set; }

        public Type ResultDtoType { get; set; }
    }
}

/*
 * One hyperlink of an Office document: the text shown, its address and tooltip, the worksheet it
 * lies on (Excel), and whether it was changed and must be written back.
 */
using System;

namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public interface IOfficeDocumentLinkAdapter : IDisposable
    {
        string DisplayName { get; set; }

        string Address { get; set; }

        string ToolTipText { get; set; }

        bool Modified { get; set; }

        string WorkSheetName { get; set; }
    }
}

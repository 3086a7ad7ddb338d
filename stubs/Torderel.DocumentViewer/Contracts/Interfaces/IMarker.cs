/*
 * Stand-in for the document viewer's marker (Torderel.DocumentViewer.Contracts.Interfaces.IMarker):
 * a marked area of a page with its name and value.
 */
using System.Windows;
using Torderel.DocumentViewer.Contracts.Enums;

namespace Torderel.DocumentViewer.Contracts.Interfaces
{
    public interface IMarker
    {
        string Id { get; }

        MarkerType Type { get; }

        MarkerConfidence Confidence { get; }

        Rect Rectangle { get; }

        string Name { get; }

        string Value { get; }
    }
}

/*
 * Stand-in for the document viewer: a marker of a page (see IMarker).
 */
using System.Windows;
using Torderel.DocumentViewer.Contracts.Enums;
using Torderel.DocumentViewer.Contracts.Interfaces;

namespace Torderel.DocumentViewer.Viewer
{
    internal sealed class Marker : IMarker
    {
        public Marker(string id, MarkerType type, MarkerConfidence confidence, Rect rectangle, string name, string value)
        {
            Id = id;
            Type = type;
            Confidence = confidence;
            Rectangle = rectangle;
            Name = name;
            Value = value;
        }

        public string Id { get; }

        public MarkerType Type { get; }

        public MarkerConfidence Confidence { get; }

        public Rect Rectangle { get; }

        public string Name { get; }

        public string Value { get; }
    }
}

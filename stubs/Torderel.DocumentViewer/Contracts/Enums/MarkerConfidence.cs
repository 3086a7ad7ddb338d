/*
 * Stand-in for the document viewer's certainty of a recognised marker (Torderel.DocumentViewer
 * .Contracts.Enums.MarkerConfidence), which the viewer shows by the marker's colour.
 */
namespace Torderel.DocumentViewer.Contracts.Enums
{
    public enum MarkerConfidence
    {
        Confident,
        MedConfident
    }
}

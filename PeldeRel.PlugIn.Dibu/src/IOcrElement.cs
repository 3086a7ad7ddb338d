/*
 * One recognized OCR field with its header, value, confidence and page position; a higher
 * confidence level has a higher number.
 */
namespace PeldeRel.PlugIn.Dibu
{
  public interface IOcrElement
  {
    string Header { get; }
    string Value { get; }
    OcrConfidence Confidence { get; }
    ViewerPosition Position { get; }
  }

  public enum OcrConfidence
  {
    None = 0,
    Medium = 1,
    High = 2,
    Low = Medium,
    OK = Medium,
    Confident = High
  }
}

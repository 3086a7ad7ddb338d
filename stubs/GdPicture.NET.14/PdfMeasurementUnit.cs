/*
 * Stand-in for GdPicture.NET 14: the measurement units of PDF drawing that the program names.
 */
namespace GdPicture14
{
  public enum PdfMeasurementUnit
  {
    PdfMeasurementUnitInch
  }
}

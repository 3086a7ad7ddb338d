/*
 * Stand-in for EvoPdf HtmlToPdf: a PDF document built from HTML elements. The licence key is
 * given as a property and the library judges it itself; no key can be verified here, so saving
 * refuses with an exception, as the library does for a key it does not accept. The settings are
 * kept as plain data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace EvoPdf.HtmlToPdf.PdfDocument
{
  public class Document
  {
    public string LicenseKey { get; set; }
    public PdfCompressionLevel CompressionLevel { get; set; }
    public Margins Margins { get; set; }
    public bool JpegCompressionEnabled { get; set; }
    public DocumentInformation DocumentInformation { get; } = new DocumentInformation();
    public ViewerPreferences ViewerPreferences { get; } = new ViewerPreferences();
    public PdfPageCollection Pages { get; } = new PdfPageCollection();
    public List<Font> Fonts { get; } = new List<Font>();

    public void Save(string fileName)
    {
      throw InvalidLicense();
    }

    public void Save(Stream stream)
    {
      throw InvalidLicense();
    }

    public void Close()
    {
    }

    private Exception InvalidLicense()
    {
      return new InvalidOperationException("EvoPdf stand-in: the licence key \"" + LicenseKey + "\" is not valid.");
    }
  }
}

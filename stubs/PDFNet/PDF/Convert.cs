/*
 * Stand-in for PDFTron PDFNet: conversion of documents to XPS and XOD; it needs an initialized
 * PDFNet and throws.
 */
namespace pdftron.PDF
{
  public static class Convert
  {
    public class XPSOutputOptions
    {
      public void SetDPI(uint dpi) { }
    }

    public class XODOutputOptions
    {
      public void SetDPI(uint dpi) { }
      public void SetSilverlightTextWorkaround(bool workaround) { }
      public void SetElementLimit(int limit) { }
    }

    public static void ToXps(PDFDoc document, string outFile) { throw PDFNet.NotInitialized(); }
    public static void ToXps(PDFDoc document, string outFile, XPSOutputOptions options) { throw PDFNet.NotInitialized(); }
    public static void ToXod(string inFile, string outFile) { throw PDFNet.NotInitialized(); }
    public static void ToXod(string inFile, string outFile, XODOutputOptions options) { throw PDFNet.NotInitialized(); }
  }
}

/*
 * Stand-in for PDFTron PDFNet: the library's start with its licence key. No key can be verified
 * here, so Initialize refuses every key, and the library stays unstarted.
 */
using System;

namespace pdftron
{
  public static class PDFNet
  {
    public static void Initialize(string licenseKey)
    {
      throw new InvalidOperationException("PDFNet stand-in: the licence key cannot be verified.");
    }

    internal static Exception NotInitialized()
    {
      return new InvalidOperationException("PDFNet stand-in: PDFNet is not initialized.");
    }
  }
}

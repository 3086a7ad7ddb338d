/*
 * Stand-in for Aspose.Slides: the licence. It accepts no licence file, since no key can be
 * verified here: SetLicense throws (FileNotFoundException for a missing file,
 * InvalidOperationException otherwise) and IsLicensed stays false, as with an unlicensed library.
 */
using System;
using System.IO;

namespace Aspose.Slides
{
  public class License
  {
    public void SetLicense(string licenseName)
    {
      if (!File.Exists(licenseName))
      {
        throw new FileNotFoundException("Licence file not found.", licenseName);
      }
      throw new InvalidOperationException("The licence cannot be verified.");
    }

    public void SetLicense(Stream stream)
    {
      throw new InvalidOperationException("The licence cannot be verified.");
    }

    public bool IsLicensed()
    {
      return false;
    }
  }
}

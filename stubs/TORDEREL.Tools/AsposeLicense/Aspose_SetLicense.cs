/*
 * Stand-in for the maker's TORDEREL.Tools library: applies the Aspose licence to a licence object
 * of each Aspose library. The maker's licence is not part of this project; the stand-in hands the
 * library the licence file Aspose.Total.lic (which the library refuses) and leaves the result to
 * the caller, who asks the library whether it is licensed.
 */
using System;

namespace TORDEREL.Tools.AsposeLicense
{
  public static class Aspose_SetLicense
  {
    private const string LicenseFile = "Aspose.Total.lic";

    public static void setAsposeLicense(global::Aspose.Words.License license) => Apply(() => license.SetLicense(LicenseFile));
    public static void setAsposeLicense(global::Aspose.Cells.License license) => Apply(() => license.SetLicense(LicenseFile));
    public static void setAsposeLicense(global::Aspose.Slides.License license) => Apply(() => license.SetLicense(LicenseFile));
    public static void setAsposeLicense(global::Aspose.Email.License license) => Apply(() => license.SetLicense(LicenseFile));
    public static void setAsposeLicense(global::Aspose.Pdf.License license) => Apply(() => license.SetLicense(LicenseFile));

    private static void Apply(Action setLicense)
    {
      try
      {
        setLicense();
      }
      catch (Exception)
      {
        // Not licensed: the caller learns it from the library's IsLicensed.
      }
    }
  }
}

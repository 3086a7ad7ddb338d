/*
 * Stand-in for GdPicture.NET 14: registration of licence keys. No key can be verified here, so
 * every key is refused, as the library answers for a key it does not accept. While no key has been
 * accepted, the imaging and viewer calls refuse and produce nothing.
 */
namespace GdPicture14
{
  public class LicenseManager
  {
    /// <summary>
    /// True once a key has been accepted; GdPictureImaging and GdViewer do no work before. No key
    /// is accepted here, so it stays false.
    /// </summary>
    internal static bool KeyAccepted { get; private set; }

    public bool RegisterKEY(string licenseKey)
    {
      return false;
    }
  }
}

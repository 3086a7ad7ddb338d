/*
 * Stand-in for GdPicture.NET 14: registration of licence keys. No key can be verified here, so
 * every key is refused, as the library answers for a key it does not accept.
 */
namespace GdPicture14
{
  public class LicenseManager
  {
    public bool RegisterKEY(string licenseKey)
    {
      return false;
    }
  }
}

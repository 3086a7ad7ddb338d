/*
 * Key string for the add-on's resources, exposed through the DibuKeys class.
 */
namespace PeldeRel.PlugIn.Dibu
{
  public static class DibuKeys
  {
    public const string Resources = 
      "PeldeRel.PlugIn.Dibu.Resources";
  }
}

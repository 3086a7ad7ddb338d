/*
 * Stand-in for Aspose.Email: how a message is loaded.
 */
namespace Aspose.Email
{
  public abstract class LoadOptions
  {
    public bool PreserveTnefAttachments { get; set; }
  }
}

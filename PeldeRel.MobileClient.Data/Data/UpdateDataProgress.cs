/*
 * Callback for the progress of reading an export folder: a message and a percentage.
 */
namespace PeldeRel.MobileClient.Data
{
  public delegate void UpdateDataProgress(string message, int progress);
}

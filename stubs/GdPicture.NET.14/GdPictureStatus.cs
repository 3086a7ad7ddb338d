/*
 * Stand-in for GdPicture.NET 14: the result codes of its calls that the program names; OK is 0,
 * since the program returns the code of a conversion as its own.
 */
namespace GdPicture14
{
  public enum GdPictureStatus
  {
    OK = 0,
    GenericError = 1,
    InvalidParameter = 2,
    Win32Error = 7,
    GeneralError = 11,
    NoPageSpecified = 12,
    NotSupported = 13
  }
}

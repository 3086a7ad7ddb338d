/*
 * Stand-in for GdPicture.NET 14: the zoom modes of the viewer that the program names; the
 * program's own default zoom is mode 5, which must be one of the modes its zoom list offers, so
 * fitting the width (the mode CloseDocument sets) is 5 that the program names.
 */
namespace GdPicture14
{
  public enum ViewerZoomMode
  {
    ZoomModeCustom = 0,
    ZoomMode100 = 1,
    ZoomModeHeightViewer = 4,
    ZoomModeWidthViewer = 5
  }
}

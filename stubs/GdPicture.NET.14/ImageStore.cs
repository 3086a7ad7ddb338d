/*
 * Stand-in for GdPicture.NET 14: the images that GdPictureImaging hands out by number, as
 * System.Drawing images; 0 is no image.
 */
using System.Collections.Generic;
using System.Drawing;

namespace GdPicture14
{
  internal static class ImageStore
  {
    private static readonly Dictionary<int, Image> Images = new Dictionary<int, Image>();
    private static int _lastId;

    internal static int Add(Image image)
    {
      lock (Images)
      {
        Images[++_lastId] = image;
        return _lastId;
      }
    }

    internal static Image Get(int id)
    {
      lock (Images)
      {
        Image image;
        return Images.TryGetValue(id, out image) ? image : null;
      }
    }

    internal static bool Remove(int id)
    {
      lock (Images)
      {
        Image image = Get(id);
        image?.Dispose();
        return Images.Remove(id);
      }
    }
  }
}

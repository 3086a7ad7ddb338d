/*
 * Stand-in for WPF imaging (PresentationCore), which Mono lacks, on System.Drawing: encodes
 * frames into a stream in one format.
 */
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace System.Windows.Media.Imaging
{
  public abstract class BitmapEncoder
  {
    public IList<BitmapFrame> Frames { get; } = new List<BitmapFrame>();

    public virtual void Save(Stream stream)
    {
      if (Frames.Count == 0)
      {
        throw new InvalidOperationException("There is no frame to encode.");
      }
      Frames[0].Bitmap.Save(stream, Codec, Parameters);
    }

    internal abstract ImageFormat Format { get; }

    internal virtual EncoderParameters Parameters => null;

    internal ImageCodecInfo Codec => ImageCodecInfo.GetImageEncoders().First(codec => codec.FormatID == Format.Guid);
  }
}

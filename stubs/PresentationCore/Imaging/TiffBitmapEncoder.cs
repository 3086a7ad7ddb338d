/*
 * Stand-in for WPF imaging (PresentationCore), which Mono lacks, on System.Drawing: encodes a
 * TIFF image of all its frames.
 */
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace System.Windows.Media.Imaging
{
  /// <summary>
  /// Under two frames use the base Save; more become pages appended to the first frame, then
  /// flushed.
  /// </summary>
  public sealed class TiffBitmapEncoder : BitmapEncoder
  {
    internal override ImageFormat Format => ImageFormat.Tiff;

    public override void Save(Stream stream)
    {
      if (Frames.Count < 2)
      {
        base.Save(stream);
        return;
      }
      var parameters = new EncoderParameters(1);
      parameters.Param[0] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
      var first = Frames[0].Bitmap;
      first.Save(stream, Codec, parameters);
      parameters.Param[0] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
      foreach (BitmapFrame frame in Frames.Skip(1))
      {
        first.SaveAdd(frame.Bitmap, parameters);
      }
      parameters.Param[0] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.Flush);
      first.SaveAdd(parameters);
    }
  }
}

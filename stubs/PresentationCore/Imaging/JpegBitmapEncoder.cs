/*
 * Stand-in for WPF imaging (PresentationCore), which Mono lacks, on System.Drawing: encodes a
 * JPEG image at a quality level of 1 to 100 (75 unless set).
 */
using System.Drawing.Imaging;

namespace System.Windows.Media.Imaging
{
  public sealed class JpegBitmapEncoder : BitmapEncoder
  {
    private int _qualityLevel = 75;

    public int QualityLevel
    {
      get { return _qualityLevel; }
      set
      {
        if (value < 1 || value > 100)
        {
          throw new ArgumentOutOfRangeException(nameof(value));
        }
        _qualityLevel = value;
      }
    }

    internal override ImageFormat Format => ImageFormat.Jpeg;

    internal override EncoderParameters Parameters
    {
      get
      {
        var parameters = new EncoderParameters(1);
        parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)_qualityLevel);
        return parameters;
      }
    }
  }
}

/*
 * Stand-in for Infragistics.Win: the look of a grid part (colours, gradient, text trimming and
 * alignment); plain data, of which the grid stand-in uses the back and fore colours.
 */
using System.Drawing;

namespace Infragistics.Win
{
  public class Appearance
  {
    public Color BackColor { get; set; }
    public Color BackColor2 { get; set; }
    public Color BorderColor { get; set; }
    public Color ForeColor { get; set; }
    public GradientStyle BackGradientStyle { get; set; }
    public GradientAlignment BackGradientAlignment { get; set; }
    public TextTrimming TextTrimming { get; set; }
    public string TextHAlignAsString { get; set; }
  }
}

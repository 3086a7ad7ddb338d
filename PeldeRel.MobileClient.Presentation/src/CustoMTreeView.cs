/*
 * The document tree. It draws the text of the selected node itself, in the viewer's green, so the
 * document shown stays marked in the tree while the focus is back in the grid; every other node is
 * drawn as usual.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PeldeRel.MobileClient.Presentation
{
  public class CustoMTreeView : TreeView
  {
    private static readonly Color SelectedBackColor = Color.FromArgb(180, 220, 105);

    protected override void OnDrawNode(DrawTreeNodeEventArgs e)
    {
      if (e.Node == null || e.Bounds.IsEmpty || (e.State & TreeNodeStates.Selected) == 0)
      {
        e.DrawDefault = true;
        base.OnDrawNode(e);
        return;
      }

      using (var background = new SolidBrush(SelectedBackColor))
      {
        e.Graphics.FillRectangle(background, e.Bounds);
      }
      TextRenderer.DrawText(e.Graphics, e.Node.Text, e.Node.NodeFont ?? Font, e.Bounds, ForeColor,
        TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix);
      base.OnDrawNode(e);
    }
  }
}

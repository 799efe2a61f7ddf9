/*
 * Renders tool strips in the system style, except that drop-down arrows always point right and are
 * drawn in a fixed 30 by 30 rectangle at (160, 15), whatever the item's size.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TordeTix.Controls
{
    internal class AdToolstripSystemRenderer : ToolStripSystemRenderer
    {
        public AdToolstripSystemRenderer() : base()
        {

        }
        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            e.Direction = ArrowDirection.Right;
            e.ArrowRectangle = new Rectangle(160, 15, 30, 30);
            base.OnRenderArrow(e);
        }

        protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
        {
            Rectangle bounds = e.AffectedBounds;
            bounds.Offset(new Point(20, 0));
            base.OnRenderImageMargin(new ToolStripRenderEventArgs(e.Graphics, e.ToolStrip, bounds, e.BackColor));
        }
    }
        
}

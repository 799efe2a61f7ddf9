/*
 * A table layout panel with double buffering turned on, which reduces flicker during repaints.
 */
using System.Windows.Forms;

namespace TordeTix.Controls
{
    public class BufferedTableLayoutPanel : TableLayoutPanel
    {
        public BufferedTableLayoutPanel()
        {
            DoubleBuffered = true;
        }
    }


}

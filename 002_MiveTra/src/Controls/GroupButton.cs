/*
 * A menu button. Buttons that are not independent form a group within their parent: the clicked
 * one is shown as the active one and its siblings are reset. A button with a context menu opens it
 * below itself on a left click.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MiveTra.Controls
{
    public class GroupButton : Button
    {
        public bool IsIndependent { get; set; } = true;

        protected override void OnClick(EventArgs e)
        {
            if (!IsIndependent && Parent != null)
            {
                foreach (var sibling in Parent.Controls.OfType<GroupButton>().Where(b => !b.IsIndependent))
                {
                    sibling.SetActive(sibling == this);
                }
            }
            ContextMenuStrip?.Show(this, new Point(0, Height));
            base.OnClick(e);
        }

        private void SetActive(bool active)
        {
            Font = new Font(Font, active ? FontStyle.Bold : FontStyle.Regular);
        }
    }
}

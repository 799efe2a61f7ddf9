/*
 * A tool strip that re-exposes ImageList by forwarding to the base property, and that has a click
 * handler which marks the clicked item.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TordeTix.Controls
{
    public class MyToolStrip : ToolStrip
    {
        private Color saveBackGround = Control.DefaultBackColor;
        public MyToolStrip() : base()
        {
            saveBackGround = Color.FromKnownColor(KnownColor.Transparent);
            ItemClicked += MyToolStrip_ItemClicked;
        }

        /// <summary>
        /// Paints the clicked item AliceBlue and resets every other item to the default control
        /// color. A failure while resetting one item is ignored, and the loop goes on with the
        /// next.
        /// </summary>
        private void MyToolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            foreach (ToolStripItem item in Items)
            {
                if (item == e.ClickedItem)
                {

                    item.BackColor = Color.AliceBlue;
                }
                else
                {
                    try
                    {
                        item.BackColor = Control.DefaultBackColor;
                    }
                    catch
                    {

                    }


                }
            }
        }

        public ImageList ImageList
        {
            get { return base.ImageList; }
            set { base.ImageList = value; }
        }
    }
}

/*
 * Draws a horizontal progress bar. A green child panel is sized to the given percentage of this
 * panel's width, and it is recomputed whenever the panel is resized.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace TordeTix.Controls
{
    public class ProgressPanel : Panel
    {
        Panel progressBar;
        int progress = 0;
        public string Unit { get; private set; }

        public ProgressPanel(): base()
        {
            BackColor = SystemColors.ControlLight;
            BorderStyle = BorderStyle.None;
            Margin = new Padding(0);
            progressBar = new Panel
            {
                Location = Location,
                Width = 0,
                BorderStyle = BorderStyle.None,
                BackColor = Color.Green,
                Anchor = AnchorStyles.Left
            };

            progressBar.Padding = new Padding(5);

            Resize += (s, e) =>
            {
                Progress = progress;
            };

            Controls.Add(progressBar);
        }
        public int Progress
        {
            get
            {
                return progress;
            }
            set
            {
                // Values outside 0 to 100 are ignored. The width uses integer division: a width of
                // 250 at 33 gives 8250/100 = 82 pixels.
                if (value >= 0 && value <= 100)
                {                    
                    progress = value;
                    progressBar.Width = Width * value / 100;
                    // Pumps pending messages so the bar repaints even while long work holds the UI
                    // thread.
                    Application.DoEvents();
                }
            }
        }
  
    }
}

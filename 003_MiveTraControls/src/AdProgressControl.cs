/*
 * Shows a titled bar whose green inner panel widens in proportion to Progress out of Total, with a
 * "done / total unit" readout below it. Init sets title, unit and total and then resets progress;
 * after that, callers set Progress repeatedly. Unit, Total and Progress all write to the shared
 * unit, total and progress fields, and each change rebuilds the readout through setProgressText.
 * Resizing rescales the bar from the current value.
 */
using System;
using System.Windows.Forms;


namespace MiveTraControls
{
    public partial class AdProgressControl : UserControl
    {
        public int progress = 0;
        public string unit = "";
        public int total = 100;
        public AdProgressControl()
        {
            InitializeComponent();
            labelProgress.DataBindings.Add("Text", this, "ProgressText");
            // The bar width depends on the container width, so every resize recomputes it from the
            // stored progress.
            Resize += (s, e) =>
            {
                DrawProgressBar(Progress);
            };
        }
        public void Init(string title, string unit, int total)
        {
            this.Title = title;
            this.Unit = unit;
            this.Total = total;
            // -1 is outside the accepted range, so this clears the readout, empties the bar and
            // leaves progress at 0.
            this.Progress = -1;
        }


        private void setProgressText()
        {
            // Example: progress 40, total 100 and unit "MB" give "40 / 100 MB".
            ProgressText = string.Format("{0} / {1} {2}", progress, total, unit);
        }
        public string Title
        {
            get
            {
                return labelTitle.Text;
            }
            set
            {
                if (labelTitle.Text != value)
                {
                    labelTitle.Text = value;
                }
            }
        }
        public string ProgressText
        {
            get
            {
                return labelProgress.Text;
            }
            set
            {
                if (labelProgress.Text != value)
                {
                    labelProgress.Text = value;
                }
            }
        }
        public string Unit
        {
            get
            {
                return unit;
            }
            set
            {
                if (value != unit)
                {
                    unit = value;
                    setProgressText();
                }

            }
        }

        public int Total
        {
            get
            {
                return this.total;
            }
            set
            {
                if (this.total != value)
                {
                    this.total = value;
                    setProgressText();
                }
            }
        }
        public int Progress
        {
            get
            {
                return this.progress;
            }
            set
            {
                // Only values from 0 to Total are accepted, and only while Total is positive;
                // anything else resets the control.
                if (value <= this.Total && value >= 0 && this.Total > 0)
                {
                    if (this.progress != value)
                    {
                        this.progress = value;

                        this.DrawProgressBar(value);
                        this.setProgressText();
                    }
                }
                else
                {
                    this.progress = 0;
                    this.ProgressText = "";
                    this.panelProgress.Width = 0;
                }
                // Handles pending window messages, so the change paints even while the caller
                // keeps the UI thread busy.
                Application.DoEvents();
            }
        }

        private void DrawProgressBar(int value)
        {
            // Integer arithmetic: value 25, content width 439 and total 100 give 10975 / 100 = 109
            // pixels.
            this.panelProgress.Width = this.Total > 0 ? value * this.panelContent.Width / total : 0;
        }
        public override string ToString()
        {
            return string.Format("{0}, {1} / {2} {3}", this.Title, this.Progress, this.Total, this.Unit);
        }
    }
}

/*
 * Hosts several forms as tabs. Each added form gets a flat button in the button strip, and
 * clicking that button swaps its form into the workspace panel. The button's Tag links the button
 * to its form, and only one form sits in the workspace at a time.
 */
using TordeTix.Forms;
using System.Drawing;
using System.Windows.Forms;


namespace TordeTix.Controls
{
    public partial class TabUserControl : UserControl
    {
        public TabUserControl()
        {
            InitializeComponent();
            panWorkspace.Controls.Clear();
            SetFlowDirection(FlowDirection.LeftToRight);
        }

        /// <summary>
        /// Horizontal directions dock the button strip along the top, and vertical ones along the
        /// left edge.
        /// </summary>
        public void SetFlowDirection(FlowDirection flowDirection)
        {
            flpButtons.FlowDirection = flowDirection;
            switch (flowDirection)
            {
                case FlowDirection.LeftToRight:
                case FlowDirection.RightToLeft:
                    flpButtons.Dock = DockStyle.Top;
                    break;
                case FlowDirection.TopDown:
                case FlowDirection.BottomUp:
                    flpButtons.Dock = DockStyle.Left;
                    break;
            }

        }
        /// <summary>
        /// The form is only prepared here; it enters the workspace when its button is selected.
        /// </summary>
        public void AddForm(BaseForm form)
        {
            form.TitleVisible = false;
            form.Dock = DockStyle.Fill;
            Button button = new Button
            {
                Text = form.Title,
                Tag = form,
                FlatStyle = FlatStyle.Flat,
                Height = 35,
                Width = 120,
                Margin = new Padding(0, 0, 0, 0),
                
            };
            button.FlatAppearance.BorderSize = 0;
            button.Click += Button_Click;
            flpButtons.Controls.Add(button);
        }

        private void Button_Click(object sender, System.EventArgs e)
        {
            Button button = (Button)sender;
            SelectForm(button);
        }

        public void SelectForm(Button button)
        {
            BaseForm form = (BaseForm)button.Tag;

            // Every button except the chosen one gets this control's own background, so exactly
            // one button looks selected.
            foreach ( Control control in flpButtons.Controls)
            {
                if (control == button)
                {
                    button.BackColor = SystemColors.ControlLight;
                }
                else
                {
                    control.BackColor = BackColor;
                }
            }
            // Clear removes the previous form without disposing it, so that form can be shown
            // again later.
            panWorkspace.Controls.Clear();
            panWorkspace.Controls.Add(form);
            form.Show();
        }
    }
}

/*
 * Shows the parameter tree of the current device in one shared dialog. The constructor subscribes
 * to device manager state changes. The handler rebuilds the tree whenever the manager enters the
 * file or connected state, and resets the cursor on most transitions.
 */
using TordeTix.IO;
using TordeTix.Utils;
using TordeTix.Xml;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TordeTix.Forms
{
    public class ParameterDataTreeViewForm : DataTreeViewForm
    {
        private static ParameterDataTreeViewForm instance;
        private IContainer components = null;
        private ParameterDataTreeViewForm()
        {
            InitializeComponent();
            Title = AppStrings.Parameter;
            TitleVisible = true;

            DeviceManager.StateChanged += DeviceManager_StateChanged;
        }

        /// <summary>
        /// The form is built once during static initialization, and building it also registers the
        /// state handler.
        /// </summary>
        public static ParameterDataTreeViewForm Instance = instance ?? (instance = new ParameterDataTreeViewForm()); 

        /// <summary>
        /// Dispatches on the type of the target state. Any state not listed throws, so a new
        /// manager state needs its own case here. Searching leaves the cursor unchanged.
        /// </summary>
        private void DeviceManager_StateChanged(object sender, TransitionEventArgs e)
        {
            switch (e.Transition.To)
            {
                case DeviceManagerStateStart manager:
                    this.Cursor = Cursors.Default;
                    break;
                case DeviceManagerStateFile manager:
                    this.Cursor = Cursors.Default;
                    // DeviceFile may be null, and the null-conditional then passes null to
                    // CreateTreeView instead of throwing here.
                    CreateTreeView(DeviceFile?.ParameterTree, false);
                    break;
                case DeviceManagerStateSearching manager:
                    break;
                case DeviceManagerStateConnected manager:
                    this.Cursor = Cursors.Default;
                    CreateTreeView(DeviceFile?.ParameterTree, false);
                    // Only the connected state calls SetupWorkspace, and it runs after the tree is
                    // rebuilt.
                    SetupWorkspace();
                    break;
                case DeviceManagerStateTransmit manager:
                    this.Cursor = Cursors.Default;
                    break;
                default:
                    throw new NotImplementedException();
            }
        }
       
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ((ISupportInitialize)splitCont).BeginInit();
            splitCont.SuspendLayout();
            SuspendLayout();
            // 
            // splitCont
            // 
            splitCont.Size = new System.Drawing.Size(800, 581);
            splitCont.SplitterDistance = 296;
            // 
            // buttonCancel
            // 
            buttonCancel.FlatAppearance.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            buttonCancel.FlatAppearance.BorderSize = 0;
            buttonCancel.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.ActiveCaption;
            buttonCancel.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveCaption;
            buttonCancel.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ActiveCaption;
            buttonCancel.Location = new System.Drawing.Point(133, 4);
            // 
            // buttonOK
            // 
            buttonOK.FlatAppearance.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            buttonOK.FlatAppearance.BorderSize = 0;
            buttonOK.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.ActiveCaption;
            buttonOK.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveCaption;
            buttonOK.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ActiveCaption;
            // 
            // buttonHelp
            // 
            buttonHelp.FlatAppearance.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            buttonHelp.FlatAppearance.BorderSize = 0;
            buttonHelp.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.ActiveCaption;
            buttonHelp.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveCaption;
            buttonHelp.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ActiveCaption;
            buttonHelp.Location = new System.Drawing.Point(255, 4);
            // 
            // ParameterDataTreeViewForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            ClientSize = new System.Drawing.Size(800, 616);
            Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            Name = "ParameterDataTreeViewForm";
            Text = "ParameterForm";
            TitleVisible = true;
            ((ISupportInitialize)splitCont).EndInit();
            splitCont.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}

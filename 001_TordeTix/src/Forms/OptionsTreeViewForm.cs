/*
 * Shows the application's settings as a tree in one shared dialog, and writes them back when OK is
 * clicked. The constructor builds the tree once, from the settings object held in a field.
 */
using TordeTix.Xml;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

namespace TordeTix.Forms
{
    public class OptionsTreeViewForm : DataTreeViewForm
    {
        private static OptionsTreeViewForm instance;
        private IContainer components = null;
        private XmlAppSettings Settings = XmlAppSettings.Instance;
        private OptionsTreeViewForm()
        {
            InitializeComponent();
            Title = "Optionen";
            
            CreateTreeView(Settings.XmlSettings.ParameterTree, false);

            // The settings are saved only from the OK button; no handler here saves on Cancel.
            ButtonOk.Click += (s, e) =>
            {
                Settings.Save();
            };
        }

        /// <summary>
        /// This runs once, when the class's static fields are initialized, so a single form is
        /// built and kept in both fields.
        /// </summary>
        public static OptionsTreeViewForm Instance = instance ?? (instance = new OptionsTreeViewForm()); 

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
            splitCont.Size = new System.Drawing.Size(1067, 519);
            splitCont.SplitterDistance = 342;
            // 
            // buttonCancel
            // 
            buttonCancel.FlatAppearance.BorderSize = 0;
            // 
            // buttonOK
            // 
            buttonOK.FlatAppearance.BorderSize = 0;
            // 
            // buttonHelp
            // 
            buttonHelp.FlatAppearance.BorderSize = 0;
            buttonHelp.Location = new System.Drawing.Point(265, 4);
            // 
            // OptionsTreeViewForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            ClientSize = new System.Drawing.Size(1067, 554);
            Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            Name = "OptionsTreeViewForm";
            TitleVisible = true;
            ((ISupportInitialize)splitCont).EndInit();
            splitCont.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}

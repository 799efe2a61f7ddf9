/*
 * Shows a text read-only: the About text or the log file. HighlightPhrase colours every
 * occurrence of a phrase; setting new content drops the old colours.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TordeTix.Forms
{
    public class TextForm : BaseForm
    {
        private static TextForm instance;

        private readonly RichTextBox textBox = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true, WordWrap = false, BackColor = SystemColors.Window };

        private TextForm()
        {
            TitleVisible = true;
            Workspace.Controls.Add(textBox);
        }

        public static TextForm Instance => instance ?? (instance = new TextForm());

        public RichTextBox ContentTextBox => textBox;

        public string Content
        {
            get => textBox.Text;
            set
            {
                textBox.Clear();
                textBox.Text = value;
            }
        }

        public void HighlightPhrase(string phrase, Color color)
        {
            string text = textBox.Text;
            for (int i = text.IndexOf(phrase); i >= 0; i = text.IndexOf(phrase, i + phrase.Length))
            {
                textBox.Select(i, phrase.Length);
                textBox.SelectionColor = color;
            }
            textBox.Select(0, 0);
        }
    }
}

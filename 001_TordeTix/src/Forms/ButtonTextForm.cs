/*
 * A form with a row of buttons above a message text. Messages are appended as they come, also
 * while the form is not shown; exceptions are unpacked into their messages.
 */
using MiveTra.Controls;
using MiveTra.Utils;
using System;
using System.Windows.Forms;

namespace TordeTix.Forms
{
    public class ButtonTextForm : BaseForm
    {
        private readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        private readonly TextBox messageBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };

        public ButtonTextForm()
        {
            // The panel is added after the text box because WinForms docks the last-added control
            // first: the panel takes the top edge, and the Fill text box gets only the space left
            // below it.
            Workspace.Controls.Add(messageBox);
            Workspace.Controls.Add(buttonPanel);
        }

        public bool ButtonsVisible
        {
            get => buttonPanel.Visible;
            set => buttonPanel.Visible = value;
        }

        protected GroupButton AddButton(string text, string tooltip)
        {
            // The button is returned so that the caller can wire its Click handler. The tooltip is
            // set here so that every added button has one.
            var button = new GroupButton { Text = text, AutoSize = true, FlatStyle = FlatStyle.Flat };
            buttonPanel.Controls.Add(button);
            SetToolTip(button, tooltip);
            return button;
        }

        public void AppendMessage(string message)
        {
            // Line ends are first collapsed to "\n" and then widened to Environment.NewLine. For
            // example, "a\r\nb" becomes "a\nb" and then "a\r\nb" on Windows. Widening directly
            // would turn it into "a\r\r\nb".
            messageBox.AppendText(message.Replace("\r\n", "\n").Replace("\n", Environment.NewLine));
        }

        public void AppendMessage(Exception exception)
        {
            // The trailing newline keeps the next message from starting on the same line as the
            // exception text.
            AppendMessage(ExceptionUtils.UnpackExceptions(exception) + Environment.NewLine);
        }

        public void ClearMessage()
        {
            messageBox.Clear();
        }
    }
}

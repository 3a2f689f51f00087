// Stand-in for the maker's UI library: the message, question, confirmation and exception
// dialogs, and the helpers that create and show a view dialog.
using System;
using System.Windows.Forms;
using Garvanex.Controls;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>The answer of a confirmation; compares with and converts to DialogResult.</summary>
    public struct ConfirmationResult
    {
        public ConfirmationResult(DialogResult dialogResult)
        {
            DialogResult = dialogResult;
        }

        public DialogResult DialogResult { get; }

        public static implicit operator DialogResult(ConfirmationResult result)
        {
            return result.DialogResult;
        }

        public static bool operator ==(ConfirmationResult result, DialogResult dialogResult)
        {
            return result.DialogResult == dialogResult;
        }

        public static bool operator !=(ConfirmationResult result, DialogResult dialogResult)
        {
            return result.DialogResult != dialogResult;
        }

        public override bool Equals(object obj)
        {
            return obj is ConfirmationResult other && other.DialogResult == DialogResult;
        }

        public override int GetHashCode()
        {
            return DialogResult.GetHashCode();
        }
    }

    public static class DialogUtils
    {
        /// <summary>
        /// When set, dialogs are not shown: it answers each one from its text (for tests, which
        /// may not wait on a modal dialog).
        /// </summary>
        public static Func<string, DialogResult> Responder { get; set; }

        private static string Caption => Application.ProductName;

        public static void ShowError(string message)
        {
            Show(message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult ShowQuestion(string message, string question)
        {
            return Show(message + Environment.NewLine + Environment.NewLine + question, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public static ConfirmationResult ShowConfirmation(string question, string information, string caption, MessageBoxIcon icon)
        {
            return new ConfirmationResult(Show(question + Environment.NewLine + Environment.NewLine + information, caption, MessageBoxButtons.YesNo, icon));
        }

        /// <summary>Abort ends the program; Retry and Ignore carry on.</summary>
        public static DialogResult ShowExceptionDialog(Exception exception)
        {
            return Show(exception.Message + Environment.NewLine + Environment.NewLine + exception, "Unexpected error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
        }

        public static ViewDialog CreateDialog(Control view)
        {
            return new ViewDialog { Control = view };
        }

        public static DialogResult ShowDialog(Form form)
        {
            if (Responder != null)
            {
                return Responder(form.Text);
            }

            using (form)
            {
                return form.ShowDialog();
            }
        }

        private static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Responder != null ? Responder(text) : MessageBox.Show(text, caption, buttons, icon);
        }
    }
}

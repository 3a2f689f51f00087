using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Wizards.Tests
{
    /// <summary>
    /// Opens a view the way the program's start does (a ViewDialog hosting it) and runs the
    /// message loop while a test waits. Dialogs are answered with Answer instead of being shown.
    /// </summary>
    internal static class Ui
    {
        private static bool _configured;

        public static DialogResult Answer { get; set; } = DialogResult.Yes;

        public static ViewDialog Open(Control view)
        {
            if (!_configured)
            {
                BootStrapper.ConfigureUi();
                _configured = true;
            }

            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            DialogUtils.Responder = text => Answer;
            Answer = DialogResult.Yes;
            var dialog = new ViewDialog { Control = view };
            dialog.Show();
            Application.DoEvents();
            return dialog;
        }

        public static void WaitFor(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.Elapsed > TimeSpan.FromSeconds(30))
                {
                    throw new TimeoutException("the wizard did not get there");
                }

                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return root.Controls.Find(name, true).OfType<T>().First(x => x.Visible);
        }

        /// <summary>Clicks the visible button of that name, as a user does.</summary>
        public static void Click(Control root, string name)
        {
            var button = Find<Button>(root, name);
            if (!button.Enabled)
            {
                throw new InvalidOperationException(name + " is disabled");
            }

            button.PerformClick();
            Application.DoEvents();
        }
    }
}

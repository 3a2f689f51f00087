// Stand-in for the maker's UI library: a form hosting one view, closing when the view's dialog
// view model closes.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Controls
{
    public class ViewDialog : Form
    {
        private Control _control;
        private IDialogViewModel _viewModel;
        private bool _closedByModel;

        public ViewDialog()
        {
            StartPosition = FormStartPosition.CenterParent;
            Icon = UiGlobals.DefaultDialogIcon;
        }

        /// <summary>False hides the window's close box.</summary>
        public bool CloseBox
        {
            get { return ControlBox; }
            set { ControlBox = value; }
        }

        public Control Control
        {
            get { return _control; }
            set
            {
                _control = value;
                Controls.Clear();
                var initialize = value as IInitializeView;
                if (initialize != null)
                {
                    initialize.InitializeView(ClientSize, Screen.PrimaryScreen.WorkingArea.Size);
                }

                var size = initialize != null && !initialize.InitialSize.IsEmpty ? initialize.InitialSize : value.Size;
                ClientSize = size;
                MinimumSize = SizeFromClientSize(value.MinimumSize);
                value.Dock = DockStyle.Fill;
                Controls.Add(value);

                var dialogView = value as IDialogView;
                AcceptButton = dialogView?.AcceptButton;
                CancelButton = dialogView?.CancelButton;
                Attach(dialogView != null ? dialogView.DialogViewModel : (value as GarvanexXtraView)?.ViewModel as IDialogViewModel);
            }
        }

        private void Attach(IDialogViewModel viewModel)
        {
            _viewModel = viewModel;
            if (viewModel == null)
            {
                return;
            }

            Text = viewModel.Caption;
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
            viewModel.Closed += ViewModel_Closed;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Caption")
            {
                RunOnUi(() => Text = _viewModel.Caption);
            }
        }

        private void ViewModel_Closed(object sender, EventArgs e)
        {
            RunOnUi(() =>
            {
                _closedByModel = true;
                Close();
            });
        }

        private void RunOnUi(Action action)
        {
            if (IsHandleCreated && InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>The close box asks the view model, which may refuse.</summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!_closedByModel && _viewModel != null && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = !_viewModel.CanClose || !_viewModel.Close(false);
            }

            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= ViewModel_PropertyChanged;
                _viewModel.Closed -= ViewModel_Closed;
            }

            base.OnFormClosed(e);
        }
    }
}

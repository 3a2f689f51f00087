/*
 * Dialog view that shows a marquee progress bar with Force and Cancel buttons, wired to a
 * ServerManagerViewModel. Control bindings are created when a view model binds and cleared when it
 * unbinds, so each rebinding starts from an empty set. Button visibility follows the view model's
 * flags, and the footer line hides when the button panel has no height.
 */
using System;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Layouts;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Wizards.Infrastructure.Tools
{
    public partial class ServerManagerView : GarvanexXtraView, IDialogView
    {
        public ServerManagerView()
        {
            InitializeComponent();
            
            ViewModelType = typeof (ServerManagerViewModel);

            _flowLayout.SizeChanged += _flowLayout_SizeChanged;
            // Bindings are made on this event rather than in the constructor because they read
            // ServerManagerViewModel, which needs an attached ViewModel.
            ViewModelBinding += OnViewModelBinding;
            ViewModelUnbinding += OnViewModelUnbinding;
        }


        private void OnViewModelUnbinding(object sender, EventArgs e)
        {
            ControlBindings.Clear();
        }
        
        private void OnViewModelBinding(object sender, EventArgs e)
        {
            ControlBindings.AddBinding(_marqueProgress, x => x.Text, ServerManagerViewModel, x => x.MarqueeText);

            ControlBindings.AddCommandBinding(_force, ServerManagerViewModel.ForceStopCommand, BindingOptions.AddCancelBinding);
            ControlBindings.AddCommandBinding(_cancel, ServerManagerViewModel.CancelCommand, BindingOptions.AddCancelBinding);
            
            ControlBindings.AddBinding(_force, x=>x.Visible,ServerManagerViewModel, x=>x.IsForceStopCommandApplicable);
            ControlBindings.AddBinding(_cancel, x => x.Visible, ServerManagerViewModel, x => x.IsCancellable);
        }

        public ServerManagerViewModel ServerManagerViewModel
        {
            // A direct cast, so a ViewModel of any other type throws InvalidCastException.
            get { return (ServerManagerViewModel) ViewModel; }
        }

        public IDialogViewModel DialogViewModel
        {
            get { return (DialogViewModel) ViewModel; }
        }

        public IButtonControl AcceptButton
        {
            get { return null; }
        }

        public IButtonControl CancelButton
        {
            get { return null; }
        }

        private void _flowLayout_SizeChanged(object sender, EventArgs e)
        {
            // A height of 0 hides the footer separator line; any other height shows it.
            _footer.IsLineVisible = _flowLayout.Height != 0;
        }
    }
}

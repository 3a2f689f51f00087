/*
 * Step view offering two choices: _remove in the body runs the model's ActivateCommand, _cancel in
 * the footer runs CancelCommand, and the header caption tracks Step.
 */
using System.Linq.Expressions;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Wizards.Properties;

namespace Garvanex.Wizards.ActivationWizard
{
    public partial class RemoveOfflineView : ActivationWizardStepView
    {
        public RemoveOfflineView()
        {
            InitializeComponent();
        }

        protected override string GetStepName()
        {
            return Resources.RemoveOfflineView_StepName;
        }

        protected override void BindViewModel()
        {
            ControlBindings.AddOneWayBinding(_header, control => control.Text, LicenseActivationWizardViewModel, x => x.Step, stepNumber => ActivationWizardStepViewHelper.GetStepCaption(stepNumber, GetStepName()));
            // _remove has no command of its own; what a click does is decided by ActivateCommand
            // in the view model.
            ControlBindings.AddCommandBinding(_remove, LicenseActivationWizardViewModel.ActivateCommand, BindingOptions.OneWay);
            ControlBindings.AddCommandBinding(_cancel, LicenseActivationWizardViewModel.CancelCommand, BindingOptions.OneWay);
        }
    }
}

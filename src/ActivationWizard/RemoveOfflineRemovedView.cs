/*
 * Wizard step view whose controls are tied to the shared LicenseActivationWizardViewModel: the
 * header caption follows the model's Step, the footer's _exit button runs ExitCommand and the
 * body's _restart button runs CancelCommand.
 */
using System.Linq.Expressions;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Wizards.Properties;

namespace Garvanex.Wizards.ActivationWizard
{
    public partial class RemoveOfflineRemovedView : ActivationWizardStepView
    {
        public RemoveOfflineRemovedView()
        {
            InitializeComponent();
        }

        protected override string GetStepName()
        {
            return Resources.RemoveOfflineRemovedView_StepName;
        }

        protected override void BindViewModel()
        {
            // The caption is rebuilt from the current step number and this view's resource step
            // name each time Step changes.
            ControlBindings.AddOneWayBinding(_header, control => control.Text, LicenseActivationWizardViewModel, x => x.Step, stepNumber => ActivationWizardStepViewHelper.GetStepCaption(stepNumber, GetStepName()));
            ControlBindings.AddCommandBinding(_exit, LicenseActivationWizardViewModel.ExitCommand, BindingOptions.OneWay);
            // _restart reuses CancelCommand, the command the other step views bind to their cancel
            // buttons.
            ControlBindings.AddCommandBinding(_restart, LicenseActivationWizardViewModel.CancelCommand, BindingOptions.OneWay);
        }
    }
}

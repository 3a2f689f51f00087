/*
 * Step view with no forward action: the header caption follows the wizard model's Step, and the
 * only command is CancelCommand, run by _cancel in the footer.
 */
using System.Linq.Expressions;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Wizards.Properties;

namespace Garvanex.Wizards.ActivationWizard
{
    public partial class RemoveOfflineRemovingView : ActivationWizardStepView
    {
        public RemoveOfflineRemovingView()
        {
            InitializeComponent();
        }

        protected override string GetStepName()
        {
            return Resources.RemoveOfflineRemovingView_StepName;
        }

        protected override void BindViewModel()
        {
            // GetStepCaption gets both the step number and GetStepName, so the header text changes
            // whenever Step changes.
            ControlBindings.AddOneWayBinding(_header, control => control.Text, LicenseActivationWizardViewModel, x => x.Step, stepNumber => ActivationWizardStepViewHelper.GetStepCaption(stepNumber, GetStepName()));
            ControlBindings.AddCommandBinding(_cancel, LicenseActivationWizardViewModel.CancelCommand, BindingOptions.OneWay);
        }
    }
}

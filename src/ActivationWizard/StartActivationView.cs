/*
 * Shows the wizard step where one of three check boxes chooses online activation, offline
 * activation or a trial key request. The constructor pairs each check edit with its ActivationType
 * in a CheckEditGroup. BindViewModel then ties the group's Value to the view model's
 * ActivationType, the header to the step number, and the two buttons to the next and exit
 * commands. The trial option and the extra label are shown only for particular vendor and product
 * values.
 */
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Wizards.ActivationWizard
{
    public partial class StartActivationView : ActivationWizardStepView
    {
        private readonly CheckEditGroup<ActivationType> _radioEditGroup;

        public StartActivationView()
        {
            // This must run before the group is built, because it creates the check boxes whose
            // CheckEdit parts are added below.
            InitializeComponent();
            _radioEditGroup = new CheckEditGroup<ActivationType>
            {
                {_activateOnline.CheckEdit, ActivationType.ActivateOnline},
                {_activateOffline.CheckEdit, ActivationType.ActivateOffline},
                {_requestTrialKey.CheckEdit, ActivationType.RequestTrial}
            };
        }

        protected override void BindViewModel()
        {
            var vm = LicenseActivationWizardViewModel;
            ControlBindings.AddOneWayBinding(_header, x => x.Text, vm, x => x.Step, stepNumber => ActivationWizardStepViewHelper.GetStepCaption(stepNumber, GetStepName()));
            ControlBindings.AddCommandBinding(_ok, vm.NextCommand, BindingOptions.DoNotUseErrorProvider);
            ControlBindings.AddCommandBinding(_exit, vm.ExitCommand, BindingOptions.DoNotUseErrorProvider);
            ControlBindings.AddNotifyPropertyChangedBinding(_radioEditGroup, x => x.Value, vm, x => x.ActivationType);
            // The trial choice needs both the vendor and the product type to match, while the
            // label below needs only the vendor.
            _requestTrialKey.Visible = Equals(vm.ProductVendor, ProductManagerVendors.DashVisionDeviceVendor) && Equals(vm.ProductType, ProductManagerProductTypes.BattanSoft);
            garvanexLabel4.Visible =  Equals(vm.ProductVendor, ProductManagerVendors.DashVisionDeviceVendor);
            _radioEditGroup.EnsureValue();
        }

        protected override string GetStepName() => Garvanex.Wizards.Properties.Resources.StartActivationView_StepName;
    }
}

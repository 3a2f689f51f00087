/*
 * Supplies the offline activation step of the license activation wizard: it builds the designer
 * layout, picks a step name from the view model's activation type, and binds the view to the
 * shared LicenseActivationWizardViewModel. The header text is recomputed from the view model's
 * step number, four buttons run view model commands, and the license label shows only the file
 * name of the chosen path.
 */
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings.Commands;
using System.Windows.Forms;

namespace Garvanex.Wizards.ActivationWizard
{
    /// <summary>
    /// Офлайн-активация: шаг генерации файла активации и выбора файла лицензии
    /// </summary>
    public partial class ActivateOfflineEditView : ActivationWizardStepView
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public ActivateOfflineEditView()
        {
            // Creates the controls that BindViewModel refers to; those fields stay null until this
            // runs.
            InitializeComponent();
        }


        protected override string GetStepName()
        {
            // The condition is negated, so the non-upgrade name is returned when IsUgrade is
            // false.
            if (!ActivationWizardStepViewHelper.IsUgrade(LicenseActivationWizardViewModel.ActivationType))
            {
                return Garvanex.Wizards.Properties.Resources.ActivateOfflineEditView_StepName_IsNotUgrade;
            }
            else
            {
                return Garvanex.Wizards.Properties.Resources.ActivateOfflineEditView_StepName_IsUgrade;
            }
        }

        protected override void BindViewModel()
        {
            // View <GarvanexViewHeaderControl> => ViewModel
            this.ControlBindings.AddOneWayBinding<GarvanexViewHeaderControl, string, LicenseActivationWizardViewModel, int>(
                _header, (x => x.Text),
                LicenseActivationWizardViewModel, (x => x.Step), stepNumber => ActivationWizardStepViewHelper.GetStepCaption(stepNumber, GetStepName())
            );


            // View (Controls) <=> ViewModel (Commands)
            this.ControlBindings.AddCommandBinding(_generate, LicenseActivationWizardViewModel.GenerateSystemActivationFileCommand, BindingOptions.RaiseCanExecuteChanged);
            this.ControlBindings.AddCommandBinding(_browse, LicenseActivationWizardViewModel.SelectLicenseFileCommand, BindingOptions.RaiseCanExecuteChanged);
            this.ControlBindings.AddCommandBinding(_activate, LicenseActivationWizardViewModel.ActivateCommand, BindingOptions.RaiseCanExecuteChanged);
            this.ControlBindings.AddCommandBinding(_cancel, LicenseActivationWizardViewModel.CancelCommand, BindingOptions.RaiseCanExecuteChanged);
            // A whitespace, empty or null path shows an empty label; a path such as C:\Lic\a.lic
            // shows a.lic.
            this.ControlBindings.AddOneWayBinding(_licenseFilename, x => x.Text, LicenseActivationWizardViewModel, x => x.LicenseFilePath, x => !string.IsNullOrWhiteSpace(x) ? System.IO.Path.GetFileName(x) : "");
        }
    }
}

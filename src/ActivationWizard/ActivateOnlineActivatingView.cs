/*
 * Shows the wizard step that runs while a license key is activated online. BindViewModel ties the
 * controls to the shared wizard view model. The header gets the numbered step caption, the
 * read-only upper-case edit shows LicenseKey, and the cancel button runs CancelCommand. The step
 * name and the info text each choose between an upgrade resource string and a non-upgrade one.
 */
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Wizards.Properties;


namespace Garvanex.Wizards.ActivationWizard
{
	public partial class ActivateOnlineActivatingView : ActivationWizardStepView
	{
		public ActivateOnlineActivatingView()
		{
			InitializeComponent();
		}

		protected override string GetStepName()
		{
			// ActivationType is read from the view model when the Step binding fires. A later
			// change to ActivationType alone does not recompute the header caption through this
			// binding.
			if (ActivationWizardStepViewHelper.IsUgrade(LicenseActivationWizardViewModel.ActivationType))
				return Resources.ActivateOnlineActivatingView_StepName_IsUgrade;
			return Resources.ActivateOnlineActivatingView_StepName_IsNotUgrade;
		}
		
		private string GetInfoText(ActivationType activationType)
		{
			// The argument is ignored; the same upgrade check is made on the view model's
			// ActivationType, which the binding has just reported.
			if (ActivationWizardStepViewHelper.IsUgrade(LicenseActivationWizardViewModel.ActivationType))
				return Resources.ActivateOnlineActivatingView_InfoText_IsUgrade;
			return Resources.ActivateOnlineActivatingView_InfoText_IsNotUgrade;
		}
		
		protected override void BindViewModel()
		{
			//Шаг
			ControlBindings.AddOneWayBinding(_header, x => x.Text, LicenseActivationWizardViewModel, x => x.Step, stepNumber
			                                 => ActivationWizardStepViewHelper.GetStepCaption(stepNumber, GetStepName()));
			
			//Серийный номер
			ControlBindings.AddBinding(_licenseKey, x => x.Text, LicenseActivationWizardViewModel, x => x.LicenseKey);
			
			#region Выполнение команды. Навигация

			//Отмена мастера активации
			ControlBindings.AddCommandBinding(_cancel, LicenseActivationWizardViewModel.CancelCommand, BindingOptions.UpdateWithSetEnable);

			#endregion

			//Информация о варианте действия
			ControlBindings.AddOneWayBinding(_info, x => x.Text, LicenseActivationWizardViewModel, x => x.ActivationType, GetInfoText);
		}
	}
}

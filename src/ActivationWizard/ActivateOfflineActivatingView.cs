/*
 * Shows the wizard step that runs while a license is activated offline. BindViewModel ties the
 * controls to the shared wizard view model. The header shows the numbered step caption, and the
 * read-only edit shows the license file name. The cancel button runs CancelCommand, and the info
 * label shows fixed text.
 */
using Garvanex.Infrastructure.Bindings.Commands;
using System.IO;
using Garvanex.Wizards.Properties;


namespace Garvanex.Wizards.ActivationWizard
{
	public partial class ActivateOfflineActivatingView : ActivationWizardStepView
	{
		public ActivateOfflineActivatingView()
		{
			InitializeComponent();
		}

		protected override string GetStepName()
		{
			return Resources.ActivateOfflineActivatingView_StepName;
		}
		
		/// <summary>
		/// The activation type is ignored, so every value yields the same text. The parameter only
		/// fits the converter shape the ActivationType binding expects.
		/// </summary>
		private string GetInfoText(ActivationType activationType)
		{
			return Resources.ActivateOfflineActivatingView_InfoText;
		}
		
		protected override void BindViewModel()
		{
			//Шаг
			ControlBindings.AddOneWayBinding(_header, x => x.Text, LicenseActivationWizardViewModel, x => x.Step, stepNumber
			                                 => ActivationWizardStepViewHelper.GetStepCaption(stepNumber, GetStepName()));
			
			//Имя лицензии
			ControlBindings.AddOneWayBinding(_licenseFilename, x => x.Text, LicenseActivationWizardViewModel,
			                                 x => x.LicenseFilePath, x =>
			                                 {
			                                 	// A null or blank path leaves the box empty.
			                                 	// Otherwise only the file name is kept, so
			                                 	// C:\Licenses\site.lic shows site.lic.
			                                 	return !string.IsNullOrWhiteSpace(x) ? Path.GetFileName(x) : "";
			                                 });
			
			#region Выполнение команды. Навигация

			//Отмена мастера активации
			ControlBindings.AddCommandBinding(_cancel, LicenseActivationWizardViewModel.CancelCommand, BindingOptions.UpdateWithSetEnable);

			#endregion

			//Информация о варианте действия
			ControlBindings.AddOneWayBinding(_info, x => x.Text, LicenseActivationWizardViewModel, x => x.ActivationType, GetInfoText);
		}
	}
}

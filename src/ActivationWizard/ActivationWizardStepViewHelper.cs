namespace Garvanex.Wizards.ActivationWizard
{
	/// <summary>
	/// Ассистент с общими методами для view мастера активации ПО.
	/// </summary>
	public static class ActivationWizardStepViewHelper
	{
		/// <summary>
		/// Возвращает значение, указывающее, относится ли шаг к сценариям обновления.
		/// </summary>
		public static bool IsUgrade(this ActivationType activationType)
		{
			// Only the online and offline upgrade types count; every other activation type returns
			// false.
			switch (activationType)
			{
				case ActivationType.UpgradeOnline:
				case ActivationType.UpgradeOffline:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Метод, формирующий заголовок шага мастера.
		/// </summary>
		/// <param name="stepNumber">Номер шага.</param>
		/// <param name="stepName">Имя шага.</param>
		/// <returns>Название шага.</returns>
		public static string GetStepCaption(int stepNumber, string stepName)
		{
			// The step number goes in as format argument 0 and the name as argument 1; a null name
			// formats as an empty string.
			return string.Format(Garvanex.Wizards.Properties.Resources.ActivationWizardStepViewHelper_StepCaption_Format, stepNumber, stepName);
		}
	}
}

using System.ComponentModel;

using Garvanex.Controls.Controls;


namespace Garvanex.Wizards.ActivationWizard
{
	/// <summary>
	/// Базовое представление для шагов мастера активации ПО.
	/// </summary>
	public class ActivationWizardStepView : GarvanexXtraView
	{
		/// <summary>
		/// Его модель.
		/// </summary>
		public LicenseActivationWizardViewModel LicenseActivationWizardViewModel => (LicenseActivationWizardViewModel)ViewModel;

		#region ViewBase

		 /// <inheritdoc/>
		public ActivationWizardStepView()
		{
			InitializeComponent();
			// The LicenseActivationWizardViewModel property casts ViewModel directly, so a model
			// of any other type throws InvalidCastException there.
			ViewModelType = typeof(LicenseActivationWizardViewModel);
		}

		/// <inheritdoc/>
		protected override void UnbindViewModel()
		{
			// Drops every binding made in a derived BindViewModel.
			ControlBindings.Clear();
		}
		#endregion

		/// <summary>
		/// Выдает название шага.
		/// </summary>
		/// <returns>Название шага.</returns>
		protected virtual string GetStepName()
		{
			// Null by default; steps override it to supply the name used in the header caption.
			return null;
		}

		/// <summary>
		/// See <see cref="System.Windows.Forms.Control"/>
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (_container != null))
			{
				_container.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private IContainer _container;

		private void InitializeComponent()
		{
			_container = new System.ComponentModel.Container();
		}

		#endregion
	}
}

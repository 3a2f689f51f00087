/*
 * Base view for the wizard's step pages, tied to ServerSetupWizardViewModel through ViewModelType
 * and a typed accessor. Derived pages can supply a step name by overriding GetStepName.
 */
namespace Garvanex.Wizards.ServerSetupWizard
{
    using System.Windows.Forms;
    using Garvanex.Controls.Controls;
    using Garvanex.Infrastructure;
    using DevExpress.XtraEditors.Repository;

    public partial class ServerSetupWizardStepView : GarvanexXtraView
    {
        #region Opened code "Constructor '[Class]'"
        public ServerSetupWizardStepView()
        {
            InitializeComponent();

            ViewModelType = typeof (ServerSetupWizardViewModel);
        }
        #endregion

        #region Opened code "Property 'ServerSetupWizardViewModel'"
        /// <summary>
        /// The cast throws InvalidCastException if a view model of another type has been assigned.
        /// </summary>
        public ServerSetupWizardViewModel ServerSetupWizardViewModel => (ServerSetupWizardViewModel) ViewModel;
        #endregion

        #region Opened code "Method 'UnbindViewModel'"
        protected override void UnbindViewModel()
        {
            // Unbinding removes every control binding at once.
            ControlBindings.Clear();
        }
        #endregion

        #region Opened code "Method 'GetStepName'"
        /// <summary>
        /// Returns null here, meaning no step name, unless a derived page overrides it.
        /// </summary>
        protected virtual string GetStepName()
        {
            return null;
        }
        #endregion

        #region Opened code "Method 'Dispose'"
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components and is null when the designer added
            // none.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}

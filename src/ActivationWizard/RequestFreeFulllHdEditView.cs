/*
 * Code-behind for a wizard step form that collects the details of a license request. The
 * constructor runs the designer setup and then fills the two lookup editors: field of application
 * from the applications list, and country from the countries list. BindViewModel wires the header
 * caption and the two buttons to the wizard view model, and wires each editor to its
 * RequestFormViewModel property. It also registers an error manager on that same object.
 * GetStepName chooses the step title from the activation type.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Wizards.Properties;
using DevExpress.XtraEditors.Repository;
using Garvanex.Wizards;

namespace Garvanex.Wizards.ActivationWizard
{
    /// <summary>
    /// Edit view entertaining a request for a trial or a free full HD license.
    /// </summary>
    public partial class RequestFreeFulllHdEditView : 
        ActivationWizardStepView
    {
        #region constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public RequestFreeFulllHdEditView()
        {
            // Must run first, because every statement below reads controls that this call creates.
            InitializeComponent();
            // The cast throws if the editor's Properties object is not a RepositoryItemLookUpEdit.
            // The manager object is created here but not stored in any field.
            new LookupHelpers.RepositoryItemLookUpEditManager((RepositoryItemLookUpEdit) this._fieldOfApplication.Properties);
            LookupHelpers.FormatForLookupEntry((RepositoryItemLookUpEdit)this._fieldOfApplication.Properties);

            ((RepositoryItemLookUpEdit)this._fieldOfApplication.Properties).DataSource = new BindingList<LookupEntry<int>>(Applications.GetApplications().Select(x => new LookupEntry<int>(x.Key, x.Value)).ToList());

            // Passes 10 as the row count for this lookup after its data source is set. Each entry
            // is built from the Key and Value pairs that GetApplications returns.
            LookupHelpers.UpdateRowCount((RepositoryItemLookUpEdit)this._fieldOfApplication.Properties, 10);

            // Unlike the field-of-application lookup above, this editor gets its data source
            // before FormatForLookupEntry runs.
            new LookupHelpers.RepositoryItemLookUpEditManager((RepositoryItemLookUpEdit)this._country.Properties);

            ((RepositoryItemLookUpEdit)this._country.Properties).DataSource = new BindingList<LookupEntry<int>>(Countries.GetCountries().Where(x => x.Id != 1).Select(x => new LookupEntry<int>(x.Id, x.Name)).ToList()); 

            // The list set just above leaves out the country whose Id is 1, so that entry can
            // never be chosen in this editor.
            LookupHelpers.FormatForLookupEntry((RepositoryItemLookUpEdit)this._country.Properties);
        }

        #endregion constructor

        #region methods

        /// <summary>
        /// Binds the view model to the controls.
        /// </summary>
        protected override void BindViewModel()
        {
            // header
            this.ControlBindings.AddOneWayBinding(this._header, hdr => hdr.Text, this.LicenseActivationWizardViewModel, x => x.Step, stepNumber => ActivationWizardStepViewHelper.GetStepCaption(stepNumber, this.GetStepName()));  
            // Clicking a button runs the bound view-model command rather than a handler in this
            // class.
            this.ControlBindings.AddCommandBinding(this._activate, this.LicenseActivationWizardViewModel.ActivateCommand);
            this.ControlBindings.AddCommandBinding(this._cancel, this.LicenseActivationWizardViewModel.CancelCommand);

            // editors
            this.ControlBindings.AddBinding(this._firstName, x => x.EditValue, this.LicenseActivationWizardViewModel.RequestFormViewModel, x => x.Firstname, updateMode: System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            // OnPropertyChanged writes each edit to RequestFormViewModel as the value changes, not
            // only when the editor loses focus or is validated.
            this.ControlBindings.AddBinding(this._lastName, x => x.EditValue, this.LicenseActivationWizardViewModel.RequestFormViewModel, x => x.LastName, updateMode: System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.ControlBindings.AddBinding(this._email, x => x.EditValue, this.LicenseActivationWizardViewModel.RequestFormViewModel, x => x.Email, updateMode: System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.ControlBindings.AddBinding(this._phone, x => x.EditValue, this.LicenseActivationWizardViewModel.RequestFormViewModel, x => x.Phone, updateMode: System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.ControlBindings.AddBinding(this._city, x => x.EditValue, this.LicenseActivationWizardViewModel.RequestFormViewModel, x => x.City, updateMode: System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.ControlBindings.AddBinding(this._company, x => x.EditValue, this.LicenseActivationWizardViewModel.RequestFormViewModel, x => x.Company, updateMode: System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            // The two lookups bind EditValue, so the view model receives whatever value the
            // selected LookupEntry supplies.
            this.ControlBindings.AddBinding(this._fieldOfApplication, x => x.EditValue, this.LicenseActivationWizardViewModel.RequestFormViewModel, x => x.FieldOfApplication, updateMode: System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.ControlBindings.AddBinding(this._country, x => x.EditValue, this.LicenseActivationWizardViewModel.RequestFormViewModel, x => x.Country, updateMode: System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);  
            // The checkbox binds Checked, a bool, rather than EditValue.
            this.ControlBindings.AddBinding(this._newsletter, x => x.Checked, this.LicenseActivationWizardViewModel.RequestFormViewModel, x => x.SubscribeToNewsletter, updateMode: System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);   
            
            // support error mechanism
            this.ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = this.LicenseActivationWizardViewModel.RequestFormViewModel });
        }

        /// <summary>
        /// Returns the step's name.
        /// </summary>
        /// <returns>Step name as string.</returns>
        protected override string GetStepName()
        {
            // RequestTrial gives the trial title, and every other activation type gives the full
            // HD title. The header binding calls this method each time Step changes, so the title
            // follows the activation type in effect at that moment.
            return this.LicenseActivationWizardViewModel.ActivationType ==  ActivationType.RequestTrial  ?
                   Resources.RequestTrialEditView_StepName.ToUi() : Resources.RequestFreeFulllHdEditView_StepName.ToUi();
        }

        /// <summary>
        /// Unbind all data binding which was created in BindViewModel() method.
        /// </summary>
        protected override void UnbindViewModel()
        {
            // Only defers to the base implementation, since this class keeps no binding state of
            // its own.
            base.UnbindViewModel();
        }

        #endregion methods
    }
}

/*
 * Serves as the server setup step of the wizard. The constructor styles the controls and creates
 * the error manager and two lookup managers. BindViewModel connects the controls to
 * ServerSetupWizardViewModel and registers UpdateControls to run when the model's
 * visibility-related flags change. UnbindViewModel undoes those subscriptions on the same manager
 * instances, so each bind should be paired with one unbind.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Utililities.Controls;

namespace Garvanex.Wizards.ServerSetupWizard
{
    public partial class ServerSetupEditView : ServerSetupWizardStepView
    {
        /// <summary>
        /// The three managers are created once in the constructor and reused on every bind and
        /// unbind, so they are readonly.
        /// </summary>
        private readonly Garvanex.Controls.Helpers.LookupHelpers.RepositoryItemLookUpEditManager _connectionManager;
        private readonly DxPropertyErrorManager _errorManager;
        private readonly Garvanex.Controls.Helpers.LookupHelpers.RepositoryItemLookUpEditManager _networkAdapterManager;

        public ServerSetupEditView()
        {
            InitializeComponent();

            // This must run after InitializeComponent because it needs the controls to exist. It
            // has no data source until BindViewModel assigns the view model, and UnbindViewModel
            // sets that back to null.
            _errorManager = new DxPropertyErrorManager(this);
            _name.SetupErrorProvider(_errorManager);
            _port.SetupErrorProvider(_errorManager);
            _networkAdapter.SetupErrorProvider(_errorManager);
            _internetIp.SetupErrorProvider(_errorManager);

            _networkAdapter.Properties.DefaultUi();
            // The popup shows only the ListName column, the box shows EditName, and the bound
            // value comes from EditValue, so each adapter item must expose all three properties.
            _networkAdapter.Properties.Columns.Clear();
            _networkAdapter.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ListName"));
            _networkAdapter.Properties.DisplayMember = "EditName";
            _networkAdapter.Properties.ValueMember = "EditValue";

            _connection.Properties.FormatForLookupEntry();

            _networkAdapterManager = new Garvanex.Controls.Helpers.LookupHelpers.RepositoryItemLookUpEditManager(_networkAdapter.Properties);
            _connectionManager = new Garvanex.Controls.Helpers.LookupHelpers.RepositoryItemLookUpEditManager(_connection.Properties);

            // The reset check box and its description start hidden and appear only when
            // UpdateControls finds IsResettable true.
            _reset.Visible = false;
            _resetDescription.Visible = false;
        }

        protected override string GetStepName()
        {
            return Garvanex.Wizards.Properties.Resources.ServerSetupEditView_StepName;
        }

        protected override void BindViewModel()
        {
            _errorManager.DataSource = ServerSetupWizardViewModel;
            // The header text is recomputed from the Step number each time it changes, combined
            // with this step's resource name.
            ControlBindings.AddOneWayBinding(_header, x => x.Text, ServerSetupWizardViewModel, x => x.Step,
                (stepNumber) => ServerSetupWizardStepViewHelper.GetStepCaption(stepNumber, GetStepName()));
            ControlBindings.AddCommandBinding(_ok, ServerSetupWizardViewModel.SetupCommand);
            ControlBindings.AddCommandBinding(_cancel, ServerSetupWizardViewModel.ExitCommand);

            ControlBindings.AddBinding(_name, x => x.EditValue, ServerSetupWizardViewModel, x => x.Name);
            ControlBindings.AddBinding(_port, x => x.EditValue, ServerSetupWizardViewModel, x => x.Port);
            ControlBindings.AddBinding(_internetIp, x => x.EditValue, ServerSetupWizardViewModel, x => x.InternetIp);
            ControlBindings.AddBinding(_reset, x => x.EditValue, ServerSetupWizardViewModel, x => x.IsReset);

            // Name, adapter and internet IP become read-only once the server is configured; the
            // converter inverts IsConfigured.
            ControlBindings.AddOneWayBinding(_name, x => x.Enabled, ServerSetupWizardViewModel, x => x.IsConfigured, (x) => !x);
            ControlBindings.AddOneWayBinding(_networkAdapter, x => x.Enabled, ServerSetupWizardViewModel, x => x.IsConfigured, (x) => !x);
            ControlBindings.AddOneWayBinding(_internetIp, x => x.Enabled, ServerSetupWizardViewModel, x => x.IsConfigured, (x) => !x);

            // Each of these five properties triggers the same full refresh, so visibility is
            // always recomputed from the current values of all of them together.
            ControlBindings.AddActionBinding(this, ServerSetupWizardViewModel, x => x.HasName, UpdateControls);
            ControlBindings.AddActionBinding(this, ServerSetupWizardViewModel, x => x.HasConnection, UpdateControls);
            ControlBindings.AddActionBinding(this, ServerSetupWizardViewModel, x => x.IsConfigured, UpdateControls);
            ControlBindings.AddActionBinding(this, ServerSetupWizardViewModel, x => x.ConnectionType, UpdateControls);
            ControlBindings.AddActionBinding(this, ServerSetupWizardViewModel, x => x.IsResettable, UpdateControls);

            _connectionManager.HandleNotInList("Select a connection type");
            _connectionManager.BindLookupEditSource(ServerSetupWizardViewModel.ConnectionTypes);
            _connection.Properties.UpdateRowCount(10);
            ControlBindings.AddBinding(_connection, x => x.EditValue, ServerSetupWizardViewModel, x => x.ConnectionType);

            _networkAdapterManager.HandleEmpty(null, "Select a network");
            _networkAdapterManager.BindLookupEditSource(ServerSetupWizardViewModel.Adapters);
            ControlBindings.AddBinding(_networkAdapter, x => x.EditValue, ServerSetupWizardViewModel, x => x.Adapter);

            // Re-sizes the adapter popup whenever the list changes; the direct call sizes it for
            // the list as it is now. UnbindViewModel removes the handler.
            ServerSetupWizardViewModel.Adapters.ListChanged += Adapters_ListChanged;
            UpdateAdapterPopup();
        }

        private void UpdateControls(ServerSetupEditView view, ServerSetupWizardViewModel model)
        {

            // Redraw is suspended while many controls change visibility at once.
            using (this.NoRedraw())
            {
                _name.Visible = model.HasName;
                _nameLabel.Visible = model.HasName;
                _nameDescription.Visible = model.HasName;

                // The connection and adapter rows appear only when HasConnection is true and
                // IsConfigured is false. The internet IP rows also require LanInternet. For
                // example, with HasConnection true, IsConfigured false and ConnectionType
                // Internet, the connection and adapter rows show but the IP rows stay hidden.
                _connection.Visible = model.HasConnection && !model.IsConfigured;
                _connectionlabel.Visible = model.HasConnection && !model.IsConfigured;
                _connectionDescriptionLabel.Visible = model.HasConnection && !model.IsConfigured;

                _networkAdapter.Visible = model.HasConnection && !model.IsConfigured;
                _networkAdapterLabel.Visible = model.HasConnection && !model.IsConfigured;
                _networkAdapterDescription.Visible = model.HasConnection && !model.IsConfigured;

                _internetIp.Visible = model.HasConnection && !model.IsConfigured && model.ConnectionType == ConnectionType.LanInternet;
                _internetIpDescription.Visible = model.HasConnection && !model.IsConfigured && model.ConnectionType == ConnectionType.LanInternet;
                _internetIpLabel.Visible = model.HasConnection && !model.IsConfigured && model.ConnectionType == ConnectionType.LanInternet;


                // The label texts change only while unconfigured. When configured, these rows are
                // hidden, so the last texts simply remain.
                if (!model.IsConfigured)
                {
                    // Only Internet gets its own adapter label and description; every other
                    // connection type, LanInternet included, uses the default texts.
                    if (model.ConnectionType == ConnectionType.Internet)
                    {
                        _networkAdapterLabel.Text = Properties.Resources.ServerSetupEditView_ConnectionType_Internet_Label;
                        _networkAdapterDescription.Text = Properties.Resources.ServerSetupEditView_ConnectionType_Internet_Description;
                    }
                    else
                    {
                        _networkAdapterLabel.Text = Properties.Resources.ServerSetupEditView_ConnectionType_Default_Label;
                        _networkAdapterDescription.Text = Properties.Resources.ServerSetupEditView_ConnectionType_Default_Description;
                    }
                }

                _reset.Visible = model.IsResettable;
                _resetDescription.Visible = model.IsResettable;
            }
        }

        private void Adapters_ListChanged(object sender, ListChangedEventArgs e)
        {
            UpdateAdapterPopup();
        }

        private void UpdateAdapterPopup()
        {
            // DropDownRows matches the adapter count so every adapter is listed at once; with an
            // empty list it becomes zero. ForceInitialize and BestFit must run first so the column
            // widths are current before they are summed.
            _networkAdapter.Properties.DropDownRows = ServerSetupWizardViewModel.Adapters.Count;
            _networkAdapter.Properties.ForceInitialize();
            _networkAdapter.Properties.BestFit();
            var columns = _networkAdapter.Properties.Columns.Cast<DevExpress.XtraEditors.Controls.LookUpColumnInfo>();
            int columnWidth = columns.Where(column => column.Visible).Select(column => column.Width).Sum();
            // The popup is never narrower than the editor. For example, an editor 200 wide with
            // visible columns summing to 150 gives 200, while columns summing to 320 give 320.
            _networkAdapter.Properties.PopupWidth = Math.Max(_networkAdapter.Width, columnWidth);
        }

        protected override void UnbindViewModel()
        {
            // This reverses BindViewModel: it releases the lookup managers, removes the list
            // handler, detaches the error manager and drops all control bindings.
            _networkAdapterManager.Unsubscribe();
            _connectionManager.Unsubscribe();
            ServerSetupWizardViewModel.Adapters.ListChanged -= Adapters_ListChanged;
            _errorManager.DataSource = null;
            ControlBindings.Clear();
        }
    }
}

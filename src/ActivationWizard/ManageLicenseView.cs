/*
 * Wizard step view that shows the current license details and lets the user choose to upgrade
 * online, upgrade offline or remove the license. The constructor first builds the controls, then
 * registers the option check boxes in a group that behaves like a radio selection over
 * ActivationType. BindViewModel ties that group, the header, the caption, the license text and the
 * two buttons to the shared wizard view model. The view keeps no selection state of its own; the
 * view model's ActivationType holds it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Controls.UserControls;
using Garvanex.Controls.Layouts;
using DevExpress.XtraEditors;

namespace Garvanex.Wizards.ActivationWizard
{
    public class ManageLicenseView : ActivationWizardStepView
    {
        /// <summary>
        /// Maps each option's check editor to an ActivationType, and BindViewModel binds its Value
        /// to the view model, so only the options registered here can ever be selected.
        /// </summary>
        readonly CheckEditGroup<ActivationType> _radioEditGroup;

        protected internal GarvanexTableLayoutPanel _bottomTableLayout;

        protected GarvanexFlowLayoutPanel RightCommandPanel;

        protected GarvanexSimpleButton _ok;

        protected GarvanexSimpleButton _exit;

        private IContainer components = null;
        private GarvanexViewHeaderControl _header;
        private GarvanexViewFooterControl _footer;
        private GarvanexPanel _panel;
        private GarvanexTableLayoutPanel _table;
        private GarvanexLabel _caption;
        private GarvanexCheckBox _upgradeOnline;
        private GarvanexCheckBox _remove;
        private GarvanexCheckBox _upgradeOffline;
        private GarvanexMemoEdit _license;

        #region [ Construstors ]

        public ManageLicenseView()
        {
            // Must run before the group is built, because the group initializers read CheckEdit
            // from check boxes that are created here and are still null before this call.
            this.InitializeComponent();
            // For this one vendor value, the offline option is left out of the group and hidden,
            // so this view can never set ActivationType to UpgradeOffline.
            if (CentralServer.InformationHelper.GetServerProductVendor() == ProductVendors.Cisco)
            {
                _radioEditGroup = new CheckEditGroup<ActivationType>()
                {
                    { _upgradeOnline.CheckEdit, ActivationType.UpgradeOnline },
                    { _remove.CheckEdit, ActivationType.Remove },
                };
                this._upgradeOffline.Visible = false;
            }
            else
            {
                _radioEditGroup = new CheckEditGroup<ActivationType>()
                {
                    { _upgradeOnline.CheckEdit, ActivationType.UpgradeOnline },
                    { _upgradeOffline.CheckEdit, ActivationType.UpgradeOffline },
                    { _remove.CheckEdit, ActivationType.Remove },
                };
            }
        }

        #endregion

        #region [ Overrides ]

        protected override string GetStepName()
        {
            return Properties.Resources.ManageLicenseView_StepName;
        }

        protected override void BindViewModel()
        {
            // Both directions update on property change: checking a box writes ActivationType at
            // once, and a change made in the view model re-checks the matching box.
            this.ControlBindings.AddNotifyPropertyChangedBinding(this._radioEditGroup, x => x.Value, this.LicenseActivationWizardViewModel, x => x.ActivationType, null, null, ControlUpdateMode.OnPropertyChanged, ControlUpdateMode.OnPropertyChanged);

            // Recomputed whenever Step changes, so the header shows the current step number
            // together with this step's name.
            this.ControlBindings.AddOneWayBinding(this._header, x => x.Text, this.LicenseActivationWizardViewModel, x => x.Step, stepNumber => ActivationWizardStepViewHelper.GetStepCaption(stepNumber, this.GetStepName()));
            // Edition is inserted into a resource format string, and the caption refreshes when
            // Edition changes.
            this.ControlBindings.AddOneWayBinding(this._caption, x => x.Text, this.LicenseActivationWizardViewModel, x => x.Edition, x => String.Format(Properties.Resources.ManageLicenseView_Caption_Format, x));
            // The memo is read-only, with HTML drawing enabled, so the license details are for
            // display only.
            this.ControlBindings.AddOneWayBinding(this._license, x => x.Text, this.LicenseActivationWizardViewModel, x => x.LicenseDetails);

            // Clicking OK runs the view model's NextCommand and Exit runs ExitCommand, bound with
            // the UpdateVisible option.
            this.ControlBindings.AddCommandBinding(this._ok, this.LicenseActivationWizardViewModel.NextCommand, BindingOptions.UpdateVisible);
            this.ControlBindings.AddCommandBinding(this._exit, this.LicenseActivationWizardViewModel.ExitCommand, BindingOptions.UpdateVisible);
        }

        #endregion [ Overrides ]

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Non-control components are released only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageLicenseView));
            this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            this._bottomTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this.RightCommandPanel = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._ok = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._exit = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._panel = new Garvanex.Controls.Controls.GarvanexPanel();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._caption = new Garvanex.Controls.Controls.GarvanexLabel();
            this._license = new Garvanex.Controls.Controls.GarvanexMemoEdit();
            this._upgradeOnline = new Garvanex.Controls.UserControls.GarvanexCheckBox();
            this._remove = new Garvanex.Controls.UserControls.GarvanexCheckBox();
            this._upgradeOffline = new Garvanex.Controls.UserControls.GarvanexCheckBox();
            this._footer.Panel.SuspendLayout();
            this._footer.SuspendLayout();
            this._bottomTableLayout.SuspendLayout();
            this.RightCommandPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
            this._panel.SuspendLayout();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._license.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._upgradeOnline.CheckEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._remove.CheckEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._upgradeOffline.CheckEditProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // _footer
            // 
            resources.ApplyResources(this._footer, "_footer");
            this._footer.Name = "_footer";
            // 
            // _footer.Panel
            // 
            resources.ApplyResources(this._footer.Panel, "_footer.Panel");
            this._footer.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
            this._footer.Panel.Controls.Add(this._bottomTableLayout);
            this._footer.Panel.Name = "Panel";
            // 
            // _bottomTableLayout
            // 
            resources.ApplyResources(this._bottomTableLayout, "_bottomTableLayout");
            this._bottomTableLayout.BackColor = System.Drawing.Color.Transparent;
            this._bottomTableLayout.Controls.Add(this.RightCommandPanel, 1, 0);
            this._bottomTableLayout.Name = "_bottomTableLayout";
            // 
            // RightCommandPanel
            // 
            resources.ApplyResources(this.RightCommandPanel, "RightCommandPanel");
            this.RightCommandPanel.Controls.Add(this._ok);
            this.RightCommandPanel.Controls.Add(this._exit);
            this.RightCommandPanel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ContentPanel;
            this.RightCommandPanel.Name = "RightCommandPanel";
            // 
            // _ok
            // 
            resources.ApplyResources(this._ok, "_ok");
            this._ok.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.BaseButton;
            this._ok.GarvanexControlProperties.UiStyleConrtollerStyle = Style.BaseControl;
            this._ok.Name = "_ok";
            this._ok.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _exit
            // 
            resources.ApplyResources(this._exit, "_exit");
            this._exit.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.BaseButton;
            this._exit.GarvanexControlProperties.UiStyleConrtollerStyle = Style.BaseControl;
            this._exit.Name = "_exit";
            this._exit.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _header
            // 
            resources.ApplyResources(this._header, "_header");
            // 
            // _header.Panel
            // 
            resources.ApplyResources(this._header.ControlPanel, "_header.Panel");
            this._header.ControlPanel.Name = "Panel";
            this._header.DrawLine = true;
            this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.Wizard;
            this._header.IsFormHeader = true;
            this._header.Name = "_header";
            this._header.TabStop = false;
            // 
            // _panel
            // 
            resources.ApplyResources(this._panel, "_panel");
            this._panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._panel.ContentImage = ((System.Drawing.Image)(resources.GetObject("_panel.ContentImage")));
            this._panel.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this._panel.ContentImageOffset = new System.Drawing.Point(20, 20);
            this._panel.Controls.Add(this._table);
            this._panel.Name = "_panel";
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.BackColor = System.Drawing.Color.Transparent;
            this._table.Controls.Add(this._caption, 1, 1);
            this._table.Controls.Add(this._license, 1, 2);
            this._table.Controls.Add(this._upgradeOnline, 1, 4);
            this._table.Controls.Add(this._remove, 1, 6);
            this._table.Controls.Add(this._upgradeOffline, 1, 5);
            this._table.Name = "_table";
            // 
            // _caption
            // 
            this._table.SetColumnSpan(this._caption, 2);
            this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.WizardForegroundTextAppearance;
            this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Style.LabelControl;
            resources.ApplyResources(this._caption, "_caption");
            this._caption.Name = "_caption";
            // 
            // _license
            // 
            this._license.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.WizardContentBackground;
            this._license.GarvanexControlProperties.UiStyleConrtollerStyle = Style.MemoEdit;
            resources.ApplyResources(this._license, "_license");
            this._license.Name = "_license";
            this._license.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this._license.Properties.LinesCount = 5;
            this._license.Properties.ReadOnly = true;
            this._license.Properties.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            // 
            // _upgradeOnline
            // 
            resources.ApplyResources(this._upgradeOnline, "_upgradeOnline");
            this._upgradeOnline.Checked = false;
            this._upgradeOnline.CheckEditProperties.Caption = resources.GetString("_upgradeOnline.CheckEditProperties.Caption");
            this._upgradeOnline.CheckEditProperties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
            this._upgradeOnline.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
            this._table.SetColumnSpan(this._upgradeOnline, 2);
            this._upgradeOnline.IsDescriptionVisible = true;
            this._upgradeOnline.Name = "_upgradeOnline";
            // 
            // _remove
            // 
            resources.ApplyResources(this._remove, "_remove");
            this._remove.Checked = false;
            this._remove.CheckEditProperties.Caption = resources.GetString("_remove.CheckEditProperties.Caption");
            this._remove.CheckEditProperties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
            this._remove.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
            this._table.SetColumnSpan(this._remove, 2);
            this._remove.IsDescriptionVisible = true;
            this._remove.Name = "_remove";
            // 
            // _upgradeOffline
            // 
            resources.ApplyResources(this._upgradeOffline, "_upgradeOffline");
            this._upgradeOffline.Checked = false;
            this._upgradeOffline.CheckEditProperties.Caption = resources.GetString("_upgradeOffline.CheckEditProperties.Caption");
            this._upgradeOffline.CheckEditProperties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
            this._upgradeOffline.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
            this._table.SetColumnSpan(this._upgradeOffline, 2);
            this._upgradeOffline.IsDescriptionVisible = true;
            this._upgradeOffline.Name = "_upgradeOffline";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._panel);
            this.Controls.Add(this._footer);
            this.Controls.Add(this._header);
            this.Name = "ManageLicenseView";
            this._footer.Panel.ResumeLayout(false);
            this._footer.Panel.PerformLayout();
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            this._bottomTableLayout.ResumeLayout(false);
            this._bottomTableLayout.PerformLayout();
            this.RightCommandPanel.ResumeLayout(false);
            this.RightCommandPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).EndInit();
            this._panel.ResumeLayout(false);
            this._panel.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._license.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._upgradeOnline.CheckEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._remove.CheckEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._upgradeOffline.CheckEditProperties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}

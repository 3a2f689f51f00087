/*
 * Shows a successful license activation as a wizard step, with the edition and license details
 * taken from LicenseActivationWizardViewModel. InitializeComponent builds the layout, and
 * BindViewModel then ties the header, both text controls and the exit and quick setup buttons to
 * that view model.
 */
using Garvanex.Controls.Extensions;
using Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Wizards.Properties;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Garvanex.Wizards.ActivationWizard {
	public class LicenseActivatedView : ActivationWizardStepView {
		private System.ComponentModel.IContainer components;
		private Garvanex.Controls.UserControls.GarvanexViewHeaderControl _header;
		private Garvanex.Controls.UserControls.GarvanexViewFooterControl _footer;
		protected internal Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _bottomTableLayout;
		protected Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel RightCommandPanel;
		protected Garvanex.Controls.Controls.GarvanexSimpleButton _launchSetup;
		protected Garvanex.Controls.Controls.GarvanexSimpleButton _exit;
		private Garvanex.Controls.Controls.GarvanexPanel _panel;
		private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
		private Garvanex.Controls.Controls.GarvanexLabel _caption;
		private Garvanex.Controls.Controls.GarvanexMemoEdit _license;
		private Garvanex.Controls.Controls.GarvanexLabel _edition;

		public LicenseActivatedView() {
			this.InitializeComponent();
		}

		/// <summary>
		/// Picks the step title by whether the activation type is an upgrade; it is called from the
		/// header converter whenever Step changes.
		/// </summary>
		protected override string GetStepName() {
			return this.LicenseActivationWizardViewModel.ActivationType.IsUgrade()
				? Resources.LicenseActivatedView_StepName_IsUgrade
				: Resources.LicenseActivatedView_StepName_IsNotUgrade;
		}

		protected override void BindViewModel() {
			this.ControlBindings.AddOneWayBinding(this._header,
				x => x.Text,
				this.LicenseActivationWizardViewModel,
				x => x.Step,
				stepNumber => ActivationWizardStepViewHelper.GetStepCaption(stepNumber, this.GetStepName()));
			// The edition label and the license memo use one-way bindings: they only display view
			// model values and never write back.
			this.ControlBindings.AddOneWayBinding(this._edition,
				x => x.Text,
				this.LicenseActivationWizardViewModel,
				x => x.Edition);
			// The memo is read-only, draws HTML and shows five lines with both scroll bars, so
			// long license details scroll inside it.
			this.ControlBindings.AddOneWayBinding(this._license,
				x => x.Text,
				this.LicenseActivationWizardViewModel,
				x => x.LicenseDetails);
			this.ControlBindings.AddCommandBinding(this._exit,
				this.LicenseActivationWizardViewModel.ExitCommand,
				Garvanex.Infrastructure.Bindings.Commands.BindingOptions.ExecuteWithErrorHandling);
			// Unlike the exit button, this one uses the option that waits for the parent form
			// before it executes with error handling.
			this.ControlBindings.AddCommandBinding(this._launchSetup,
				this.LicenseActivationWizardViewModel.StartQuickSetupWizard,
				Garvanex.Infrastructure.Bindings.Commands.BindingOptions.WaitForParentFormOrExecuteWithErrorHandling);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			// InitializeComponent creates components as a Container here, so a call with disposing
			// true also disposes whatever that container holds.
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseActivatedView));
			this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
			this._bottomTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
			this.RightCommandPanel = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
			this._launchSetup = new Garvanex.Controls.Controls.GarvanexSimpleButton();
			this._exit = new Garvanex.Controls.Controls.GarvanexSimpleButton();
			this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
			this._panel = new Garvanex.Controls.Controls.GarvanexPanel();
			this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
			this._caption = new Garvanex.Controls.Controls.GarvanexLabel();
			this._license = new Garvanex.Controls.Controls.GarvanexMemoEdit();
			this._edition = new Garvanex.Controls.Controls.GarvanexLabel();
			this._footer.Panel.SuspendLayout();
			this._footer.SuspendLayout();
			this._bottomTableLayout.SuspendLayout();
			this.RightCommandPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
			this._panel.SuspendLayout();
			this._table.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._license.Properties)).BeginInit();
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
			this.RightCommandPanel.Controls.Add(this._launchSetup);
			this.RightCommandPanel.Controls.Add(this._exit);
			this.RightCommandPanel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.CommandPanelRight;
			this.RightCommandPanel.Name = "RightCommandPanel";
			// 
			// _launchSetup
			// 
			resources.ApplyResources(this._launchSetup, "_launchSetup");
			this._launchSetup.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.SimpleButton;
			this._launchSetup.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.SimpleButtonStandard;
			this._launchSetup.Name = "_launchSetup";
			this._launchSetup.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
			// 
			// _exit
			// 
			resources.ApplyResources(this._exit, "_exit");
			this._exit.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.SimpleButton;
			this._exit.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.SimpleButtonStandard;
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
			this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.Title;
			this._header.IsFormHeader = true;
			this._header.Name = "_header";
			this._header.TabStop = false;
			// 
			// _panel
			// 
			resources.ApplyResources(this._panel, "_panel");
			this._panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._panel.ContentImage = global::Garvanex.Wizards.Images.bg_275_registration;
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
			this._table.Controls.Add(this._license, 1, 3);
			this._table.Controls.Add(this._edition, 1, 2);
			this._table.Name = "_table";
			// 
			// _caption
			// 
			resources.ApplyResources(this._caption, "_caption");
			this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LabelTitleBackground;
			this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.LabelStyle5;
			this._caption.Cursor = System.Windows.Forms.Cursors.Default;
			this._caption.Name = "_caption";
			// 
			// _license
			// 
			this._license.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LabelTitleBackground;
			this._license.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.MemoEditReadOnlyMedium;
			resources.ApplyResources(this._license, "_license");
			this._license.Name = "_license";
			this._license.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
			this._license.Properties.LinesCount = 5;
			this._license.Properties.ReadOnly = true;
			this._license.Properties.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			// 
			// _edition
			// 
			resources.ApplyResources(this._edition, "_edition");
			this._edition.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LabelTitleBackground;
			this._edition.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.LabelStyle5;
			this._edition.Cursor = System.Windows.Forms.Cursors.Default;
			this._edition.Name = "_edition";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._panel);
			this.Controls.Add(this._footer);
			this.Controls.Add(this._header);
			this.Name = "LicenseActivatedView";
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
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}

/*
 * A wizard step screen with a header, a panel holding a title, an explanatory label and a red
 * button, and a footer with an exit button; all texts and layout come from the resource file.
 * BindViewModel wires the header caption and both buttons to the wizard view model, and
 * InitializeComponent builds the nested layout with layout suspended until every child is added.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Forms;

using Garvanex.Controls.Controls;
using Garvanex.Wizards.Properties;

namespace Garvanex.Wizards.ActivationWizard
{
    public class RemoveOnlineRemovedView : ActivationWizardStepView
    {
        private IContainer components = null;
        private Controls.UserControls.GarvanexViewHeaderControl _header;
        private Controls.UserControls.GarvanexViewFooterControl _footer;
        protected internal global::Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _bottomTableLayout;
        protected global::Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel RightCommandPanel;
        protected GarvanexSimpleButton _exit;
        private GarvanexPanel _panel;
        private global::Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private GarvanexLabel _caption;
        private GarvanexLabel _info;
        private GarvanexSimpleButton _restart;

        public RemoveOnlineRemovedView()
        {
            InitializeComponent();
        }

        protected override String GetStepName()
        {
            return Resources.RemoveOnlineRemovedView_StepName;
        }

        protected override void BindViewModel()
        {
            // The header text follows the view model's Step, formatted with this view's step name;
            // the _restart button is bound to CancelCommand, not a command of its own.
            ControlBindings
                .AddOneWayBinding(_header, x => x.Text, LicenseActivationWizardViewModel, x => x.Step,
                    stepNumber => ActivationWizardStepViewHelper.GetStepCaption(stepNumber, GetStepName()))
                .AddCommandBinding(_exit, LicenseActivationWizardViewModel.ExitCommand)
                .AddCommandBinding(_restart, LicenseActivationWizardViewModel.CancelCommand);
        }

        protected override void Dispose(Boolean disposing)
        {
            // Only the designer container is disposed here; child controls in Controls are
            // released by the base Dispose.
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new ComponentResourceManager(typeof(RemoveOnlineRemovedView));
            this._footer = new Controls.UserControls.GarvanexViewFooterControl();
            this._bottomTableLayout = new Controls.Layouts.GarvanexTableLayoutPanel();
            this.RightCommandPanel = new Controls.Layouts.GarvanexFlowLayoutPanel();
            this._exit = new Controls.Controls.GarvanexSimpleButton();
            this._panel = new Controls.Controls.GarvanexPanel();
            this._table = new Controls.Layouts.GarvanexTableLayoutPanel();
            this._caption = new Controls.Controls.GarvanexLabel();
            this._info = new Controls.Controls.GarvanexLabel();
            this._restart = new Controls.Controls.GarvanexSimpleButton();
            this._header = new Controls.UserControls.GarvanexViewHeaderControl();
            this._footer.Panel.SuspendLayout();
            this._footer.SuspendLayout();
            this._bottomTableLayout.SuspendLayout();
            this.RightCommandPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
            this._panel.SuspendLayout();
            this._table.SuspendLayout();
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
            this.RightCommandPanel.Controls.Add(this._exit);
            this.RightCommandPanel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.CommandArea;
            this.RightCommandPanel.Name = "RightCommandPanel";
            // 
            // _exit
            // 
            resources.ApplyResources(this._exit, "_exit");
            this._exit.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.CommandButton;
            this._exit.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
            this._exit.Name = "_exit";
            this._exit.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _panel
            // 
            resources.ApplyResources(this._panel, "_panel");
            this._panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._panel.ContentImage = Images.bg_275_registration;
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
            this._table.Controls.Add(this._info, 1, 3);
            this._table.Controls.Add(this._restart, 1, 4);
            this._table.Name = "_table";
            // 
            // _caption
            // 
            this._table.SetColumnSpan(this._caption, 2);
            this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.TitleLabel;
            this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Label;
            resources.ApplyResources(this._caption, "_caption");
            this._caption.Name = "_caption";
            // 
            // _info
            // 
            resources.ApplyResources(this._info, "_info");
            this._table.SetColumnSpan(this._info, 2);
            this._info.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ExplanatoryLabel;
            this._info.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ExplanatoryLabel;
            this._info.Name = "_info";
            // 
            // _restart
            // 
            resources.ApplyResources(this._restart, "_restart");
            this._table.SetColumnSpan(this._restart, 2);
            this._restart.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.RedButton;
            this._restart.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
            this._restart.Name = "_restart";
            // 
            // _header
            // 
            resources.ApplyResources(this._header, "_header");
            resources.ApplyResources(this._header.ControlPanel, "_header.Panel");
            this._header.ControlPanel.Name = "Panel";
            this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.ControlBarWithText;
            this._header.IsFormHeader = true;
            this._header.Name = "_header";
            this._header.TabStop = false;
            // 
            // RemoveOnlineRemovedView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._panel);
            this.Controls.Add(this._footer);
            this.Controls.Add(this._header);
            this.Name = "RemoveOnlineRemovedView";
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
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

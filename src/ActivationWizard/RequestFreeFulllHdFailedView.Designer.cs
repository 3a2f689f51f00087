using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Wizards.ActivationWizard
{
    public class RequestFreeFulllHdFailedView : ActivationWizardStepView
    {
        private System.ComponentModel.IContainer components;
        private GarvanexViewHeaderControl _header;
        private GarvanexViewFooterControl _footer;
        protected internal GarvanexTableLayoutPanel _bottomTableLayout;
        protected GarvanexFlowLayoutPanel RightCommandPanel;
        protected GarvanexSimpleButton _exit;
        private GarvanexPanel _panel;
        private GarvanexTableLayoutPanel _table;
        private GarvanexMemoEdit _request;
        private GarvanexLabel _info;
        private GarvanexLabel _reason;
        private GarvanexSimpleButton _restart;

        public RequestFreeFulllHdFailedView()
        {
            this.InitializeComponent();
        }

        protected override string GetStepName()
        {
            return Garvanex.Wizards.Properties.Resources.RequestFreeFulllHdFailedView_StepName;
        }

        protected override void BindViewModel()
        {
            ControlBindings.AddOneWayBinding(_header, m => m.Text, LicenseActivationWizardViewModel, m => m.Step, stepNumber => ActivationWizardStepViewHelper.GetStepCaption(stepNumber, GetStepName()));
            ControlBindings.AddOneWayBinding(_request, m => m.Text, LicenseActivationWizardViewModel.RequestFormViewModel, m => m.DisplayText);
            ControlBindings.AddCommandBinding(_restart, LicenseActivationWizardViewModel.CancelCommand, BindingOptions.DisableOnCommandExecuting);
            ControlBindings.AddCommandBinding(_exit, LicenseActivationWizardViewModel.ExitCommand, BindingOptions.DisableOnCommandExecuting);
            ControlBindings.AddBinding(_reason, m => m.Text, LicenseActivationWizardViewModel, m => m.FailureReason,null,null,DataSourceUpdateMode.OnPropertyChanged,false);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))

            {

                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RequestFreeFulllHdFailedView));
            this._panel = new Garvanex.Controls.Controls.GarvanexPanel();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._request = new Garvanex.Controls.Controls.GarvanexMemoEdit();
            this._info = new Garvanex.Controls.Controls.GarvanexLabel();
            this._reason = new Garvanex.Controls.Controls.GarvanexLabel();
            this._restart = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            this._bottomTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this.RightCommandPanel = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._exit = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
            this._panel.SuspendLayout();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._request.Properties)).BeginInit();
            this._footer.Panel.SuspendLayout();
            this._footer.SuspendLayout();
            this._bottomTableLayout.SuspendLayout();
            this.RightCommandPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _panel
            // 
            resources.ApplyResources(this._panel, "_panel");
            this._panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._panel.ContentImage = Garvanex.Wizards.Images.bg_275_registration;
            this._panel.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this._panel.ContentImageOffset = new System.Drawing.Point(20, 20);
            this._panel.Controls.Add(this._table);
            this._panel.Name = "_panel";
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.BackColor = System.Drawing.Color.Transparent;
            this._table.Controls.Add(this._request, 1, 2);
            this._table.Controls.Add(this._info, 1, 1);
            this._table.Controls.Add(this._reason, 1, 4);
            this._table.Controls.Add(this._restart, 1, 5);
            this._table.Name = "_table";
            // 
            // _request
            // 
            this._request.AutoHeight = true;
            this._request.AutoScrollBars = true;
            this._request.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Editor;
            this._request.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.MemoEditStyleController;

            resources.ApplyResources(this._request, "_request");
            this._request.Name = "_request";
            this._request.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this._request.Properties.LinesCount = 5;
            this._request.Properties.ReadOnly = true;
            // 
            // _info
            // 
            resources.ApplyResources(this._info, "_info");
            this._table.SetColumnSpan(this._info, 2);
            this._info.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Editor;
            this._info.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.BoldLabelStyleController;
            this._info.Cursor = System.Windows.Forms.Cursors.Default;
            this._info.Name = "_info";
            // 
            // _reason
            // 
            this._reason.AllowHtmlString = true;
            resources.ApplyResources(this._reason, "_reason");
            this._table.SetColumnSpan(this._reason, 2);
            this._reason.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Editor;
            this._reason.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.LabelStyleController;
            this._reason.Name = "_reason";
            this._reason.OpenHyperlinks = true;
            // 
            // _restart
            // 
            resources.ApplyResources(this._restart, "_restart");
            this._table.SetColumnSpan(this._restart, 2);
            this._restart.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LinkButtonBorderLess;
            this._restart.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ButtonButtonBorderlessStyleController;
            this._restart.Name = "_restart";
            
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
            this.RightCommandPanel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ButtonFlat;
            this.RightCommandPanel.Name = "RightCommandPanel";
            // 
            // _exit
            // 
            resources.ApplyResources(this._exit, "_exit");
            this._exit.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
            this._exit.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ButtonButtonBorderlessStyleController;
            this._exit.Name = "_exit";
            this._exit.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _header
            // 
            resources.ApplyResources(this._header, "_header");
            this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.Title;
            this._header.IsFormHeader = true;
            this._header.Name = "_header";
            this._header.TabStop = false;
            // 
            // RequestFreeFulllHdFailedView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._panel);
            this.Controls.Add(this._footer);
            this.Controls.Add(this._header);
            this.Name = "RequestFreeFulllHdFailedView";
            ((System.ComponentModel.ISupportInitialize)(this._panel)).EndInit();
            this._panel.ResumeLayout(false);
            this._panel.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._request.Properties)).EndInit();
            this._footer.Panel.ResumeLayout(false);
            this._footer.Panel.PerformLayout();
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            this._bottomTableLayout.ResumeLayout(false);
            this._bottomTableLayout.PerformLayout();
            this.RightCommandPanel.ResumeLayout(false);
            this.RightCommandPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}

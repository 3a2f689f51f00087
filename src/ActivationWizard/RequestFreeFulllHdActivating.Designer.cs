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
    public class RequestFreeFulllHdActivating : ActivationWizardStepView
    {
        private System.ComponentModel.IContainer components = null;
        private GarvanexViewHeaderControl _header;
        private GarvanexViewFooterControl _footer;
        protected internal GarvanexTableLayoutPanel _bottomTableLayout;
        protected GarvanexFlowLayoutPanel RightCommandPanel;
        protected GarvanexSimpleButton _cancel;
        private GarvanexPanel _panel;
        private GarvanexTableLayoutPanel _table;
        private GarvanexMemoEdit _request;
        private GarvanexLabel _info;
        private GarvanexLabel garvanexLabel2;

        public RequestFreeFulllHdActivating()
        {
            this.InitializeComponent();
        }

        protected override string GetStepName()
        {
            if (this.LicenseActivationWizardViewModel.ActivationType == ActivationType.RequestTrial)
                return UiGlobals.ToUi(Garvanex.Wizards.Properties.Resources.RequestTrialEditView_StepName);
            return UiGlobals.ToUi(Garvanex.Wizards.Properties.Resources.RequestFreeFulllHdActivating_StepName); 
        }

        protected override void BindViewModel()
        {
            ControlBindings.AddOneWayBinding(_header, m => m.Text, LicenseActivationWizardViewModel, m => m.Step, stepNumber => ActivationWizardStepViewHelper.GetStepCaption(stepNumber, GetStepName()));
            ControlBindings.AddOneWayBinding(_request, m => m.Text, LicenseActivationWizardViewModel.RequestFormViewModel, m => m.DisplayText);
            ControlBindings.AddCommandBinding(_cancel, LicenseActivationWizardViewModel.CancelCommand, BindingOptions.DisableOnCommandExecuting);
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RequestFreeFulllHdActivating));
            this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            this._bottomTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this.RightCommandPanel = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._cancel = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._panel = new Garvanex.Controls.Controls.GarvanexPanel();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._request = new Garvanex.Controls.Controls.GarvanexMemoEdit();
            this._info = new Garvanex.Controls.Controls.GarvanexLabel();
            this.garvanexLabel2 = new Garvanex.Controls.Controls.GarvanexLabel();
            this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._footer.Panel.SuspendLayout();
            this._footer.SuspendLayout();
            this._bottomTableLayout.SuspendLayout();
            this.RightCommandPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
            this._panel.SuspendLayout();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._request.Properties)).BeginInit();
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
            this.RightCommandPanel.Controls.Add(this._cancel);
            this.RightCommandPanel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ButtonFlat;
            this.RightCommandPanel.Name = "RightCommandPanel";
            // 
            // _cancel
            // 
            resources.ApplyResources(this._cancel, "_cancel");
            this._cancel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
            this._cancel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ButtonButtonBorderlessStyleController;
            this._cancel.Name = "_cancel";
            this._cancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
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
            this._table.Controls.Add(this._request, 1, 2);
            this._table.Controls.Add(this._info, 1, 1);
            this._table.Controls.Add(this.garvanexLabel2, 1, 4);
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
            // garvanexLabel2
            // 
            resources.ApplyResources(this.garvanexLabel2, "garvanexLabel2");
            this._table.SetColumnSpan(this.garvanexLabel2, 2);
            this.garvanexLabel2.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Editor;
            this.garvanexLabel2.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.LabelStyleController;
            this.garvanexLabel2.Name = "garvanexLabel2";
            // 
            // _header
            // 
            resources.ApplyResources(this._header, "_header");
            resources.ApplyResources(this._header.ControlPanel, "_header.Panel");
            this._header.ControlPanel.Name = "Panel";
            this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.Title;
            this._header.IsFormHeader = true;
            this._header.Name = "_header";
            this._header.TabStop = false;
            // 
            // RequestFreeFulllHdActivating
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._panel);
            this.Controls.Add(this._footer);
            this.Controls.Add(this._header);
            this.Name = "RequestFreeFulllHdActivating";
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
            ((System.ComponentModel.ISupportInitialize)(this._request.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        #endregion

    }
}

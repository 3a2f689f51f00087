using Garvanex.Controls.Layouts;

namespace Garvanex.Wizards.ActivationWizard
{
    partial class StartActivationView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartActivationView));
            this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            this._bottomTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this.RightCommandPanel = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._ok = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._exit = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._panel = new Garvanex.Controls.Controls.GarvanexPanel();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this.garvanexLabel4 = new Garvanex.Controls.Controls.GarvanexLabel();
            this._requestTrialKey = new Garvanex.Controls.UserControls.GarvanexCheckBox();
            this._caption = new Garvanex.Controls.Controls.GarvanexLabel();
            this._activateOffline = new Garvanex.Controls.UserControls.GarvanexCheckBox();
            this._activateOnline = new Garvanex.Controls.UserControls.GarvanexCheckBox();
            this._footer.Panel.SuspendLayout();
            this._footer.SuspendLayout();
            this._bottomTableLayout.SuspendLayout();
            this.RightCommandPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
            this._panel.SuspendLayout();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._requestTrialKey.CheckEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._activateOffline.CheckEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._activateOnline.CheckEditProperties)).BeginInit();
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
            this.RightCommandPanel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Void;
            this.RightCommandPanel.Name = "RightCommandPanel";
            // 
            // _ok
            // 
            resources.ApplyResources(this._ok, "_ok");
            this._ok.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Container;
            this._ok.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Container;
            this._ok.Name = "_ok";
            this._ok.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _exit
            // 
            resources.ApplyResources(this._exit, "_exit");
            this._exit.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Container;
            this._exit.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Container;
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
            this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.ApplicationHeader;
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
            this._table.Controls.Add(this.garvanexLabel4, 1, 5);
            this._table.Controls.Add(this._requestTrialKey, 1, 4);
            this._table.Controls.Add(this._caption, 1, 1);
            this._table.Controls.Add(this._activateOffline, 1, 3);
            this._table.Controls.Add(this._activateOnline, 1, 2);
            this._table.Name = "_table";
            // 
            // garvanexLabel4
            // 
            this.garvanexLabel4.AllowHtmlString = true;
            resources.ApplyResources(this.garvanexLabel4, "garvanexLabel4");
            this._table.SetColumnSpan(this.garvanexLabel4, 2);
            this.garvanexLabel4.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ContainerBoldLabel;
            this.garvanexLabel4.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.LabelControlBold;
            this.garvanexLabel4.Cursor = System.Windows.Forms.Cursors.Default;
            this.garvanexLabel4.Name = "garvanexLabel4";
            this.garvanexLabel4.OpenHyperlinks = true;
            // 
            // _requestTrialKey
            // 
            resources.ApplyResources(this._requestTrialKey, "_requestTrialKey");
            this._requestTrialKey.Checked = false;
            this._requestTrialKey.CheckEditProperties.Caption = resources.GetString("_requestTrialKey.CheckEditProperties.Caption");
            this._requestTrialKey.CheckEditProperties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this._requestTrialKey.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this._table.SetColumnSpan(this._requestTrialKey, 2);
            this._requestTrialKey.IsDescriptionVisible = true;
            this._requestTrialKey.Name = "_requestTrialKey";
            // 
            // _caption
            // 
            this._table.SetColumnSpan(this._caption, 2);
            this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ContainerLargeLabel;
            this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ExtendedLabelControl;
            this._caption.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this._caption, "_caption");
            this._caption.Name = "_caption";
            // 
            // _activateOffline
            // 
            resources.ApplyResources(this._activateOffline, "_activateOffline");
            this._activateOffline.Checked = false;
            this._activateOffline.CheckEditProperties.Caption = resources.GetString("_activateOffline.CheckEditProperties.Caption");
            this._activateOffline.CheckEditProperties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this._activateOffline.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this._table.SetColumnSpan(this._activateOffline, 2);
            this._activateOffline.IsDescriptionVisible = true;
            this._activateOffline.Name = "_activateOffline";
            // 
            // _activateOnline
            // 
            resources.ApplyResources(this._activateOnline, "_activateOnline");
            this._activateOnline.Checked = false;
            this._activateOnline.CheckEditProperties.Caption = resources.GetString("_activateOnline.CheckEditProperties.Caption");
            this._activateOnline.CheckEditProperties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this._activateOnline.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this._table.SetColumnSpan(this._activateOnline, 2);
            this._activateOnline.IsDescriptionVisible = true;
            this._activateOnline.Name = "_activateOnline";
            // 
            // StartActivationView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._panel);
            this.Controls.Add(this._footer);
            this.Controls.Add(this._header);
            this.Name = "StartActivationView";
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
            ((System.ComponentModel.ISupportInitialize)(this._requestTrialKey.CheckEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._activateOffline.CheckEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._activateOnline.CheckEditProperties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Garvanex.Controls.UserControls.GarvanexViewHeaderControl _header;

        private Garvanex.Controls.UserControls.GarvanexViewFooterControl _footer;
        protected internal GarvanexTableLayoutPanel _bottomTableLayout;
        protected GarvanexFlowLayoutPanel RightCommandPanel;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _ok;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _exit;
        private Garvanex.Controls.Controls.GarvanexPanel _panel;
        private GarvanexTableLayoutPanel _table;
        private Garvanex.Controls.Controls.GarvanexLabel _caption;
        private Garvanex.Controls.UserControls.GarvanexCheckBox _activateOnline;
        private Garvanex.Controls.UserControls.GarvanexCheckBox _activateOffline;
        private Garvanex.Controls.UserControls.GarvanexCheckBox _requestTrialKey;
        private Garvanex.Controls.Controls.GarvanexLabel garvanexLabel4;
    }
}

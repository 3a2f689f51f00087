namespace Garvanex.Wizards.BackupRestore
{
    partial class RestoreOptions2View
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RestoreOptions2View));
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._caption = new Garvanex.Controls.Controls.GarvanexLabel();
            this._resetRecordingServers = new Garvanex.Controls.UserControls.GarvanexCheckBox();
            this._footer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
            this._panel.SuspendLayout();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._resetRecordingServers.CheckEditProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // _header
            // 
            resources.ApplyResources(this._header, "_header");
            // 
            // _footer
            // 
            resources.ApplyResources(this._footer, "_footer");
            // 
            // _footer.Panel
            // 
            resources.ApplyResources(this._footer.Panel, "_footer.Panel");
            // 
            // _panel
            // 
            this._panel.Controls.Add(this._table);
            resources.ApplyResources(this._panel, "_panel");
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.BackColor = System.Drawing.Color.Transparent;
            this._table.Controls.Add(this._caption, 1, 1);
            this._table.Controls.Add(this._resetRecordingServers, 1, 2);
            this._table.Name = "_table";
            // 
            // _caption
            // 
            this._table.SetColumnSpan(this._caption, 2);
            this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Caption;
            this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Caption;
            this._caption.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this._caption, "_caption");
            this._caption.Name = "_caption";
            // 
            // _resetRecordingServers
            // 
            resources.ApplyResources(this._resetRecordingServers, "_resetRecordingServers");
            this._resetRecordingServers.Checked = false;
            this._resetRecordingServers.CheckEditProperties.Caption = resources.GetString("_resetRecordingServers.CheckEditProperties.Caption");
            this._resetRecordingServers.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-2));
            this._table.SetColumnSpan(this._resetRecordingServers, 2);
            this._resetRecordingServers.IsDescriptionVisible = true;
            this._resetRecordingServers.Name = "_resetRecordingServers";
            // 
            // RestoreOptions2View
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.IsExitVisible = false;
            this.Name = "RestoreOptions2View";
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).EndInit();
            this._panel.ResumeLayout(false);
            this._panel.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._resetRecordingServers.CheckEditProperties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private Garvanex.Controls.Controls.GarvanexLabel _caption;
        private Garvanex.Controls.UserControls.GarvanexCheckBox _resetRecordingServers;
    }
}

using Garvanex.Controls.Controls;

namespace Garvanex.Wizards.Infrastructure.Tools
{
    partial class ServerManagerView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Garvanex.Controls.UserControls.GarvanexViewHeaderControl _header;
        private Garvanex.Controls.UserControls.GarvanexViewFooterControl _footer;
        private Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel _flowLayout;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private Garvanex.Controls.Controls.GarvanexMarqueeProgressbar _marqueProgress;
        private GarvanexSimpleButton _force;
        private GarvanexSimpleButton _cancel;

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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerManagerView));
            this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            this._flowLayout = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._force = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._marqueProgress = new Garvanex.Controls.Controls.GarvanexMarqueeProgressbar();
            this._cancel = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._footer.Panel.SuspendLayout();
            this._footer.SuspendLayout();
            this._flowLayout.SuspendLayout();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._marqueProgress.Properties)).BeginInit();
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
            this._footer.Panel.Controls.Add(this._flowLayout);
            this._footer.Panel.Name = "Panel";
            // 
            // _flowLayout
            // 
            resources.ApplyResources(this._flowLayout, "_flowLayout");
            this._flowLayout.Controls.Add(this._cancel);
            this._flowLayout.Controls.Add(this._force);
            this._flowLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Panel;
            this._flowLayout.Name = "_flowLayout";
            // 
            // _force
            // 
            resources.ApplyResources(this._force, "_force");
            this._force.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.OrangeSimpleButton;
            this._force.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ErrorStyle;
            this._force.Name = "_force";
            // 
            // _header
            // 
            resources.ApplyResources(this._header, "_header");
            // 
            // _header.Panel
            // 
            resources.ApplyResources(this._header.ControlPanel, "_header.Panel");
            this._header.ControlPanel.Name = "Panel";
            this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.ModernDarkLight;
            this._header.IsFormHeader = true;
            this._header.Name = "_header";
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.Controls.Add(this._marqueProgress, 1, 2);
            this._table.Name = "_table";
            // 
            // _marqueProgress
            // 
            this._marqueProgress.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.MarqueProgess;
            this._marqueProgress.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.PlainStyle;
            resources.ApplyResources(this._marqueProgress, "_marqueProgress");
            this._marqueProgress.Name = "_marqueProgress";
            this._marqueProgress.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("_marqueProgress.Properties.Appearance.Font")));
            this._marqueProgress.Properties.ShowTitle = true;
            // 
            // _cancel
            // 
            resources.ApplyResources(this._cancel, "_cancel");
            this._cancel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.OrangeSimpleButton;
            this._cancel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ErrorStyle;
            this._cancel.Name = "_cancel";
            // 
            // ServerManagerView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._table);
            this.Controls.Add(this._footer);
            this.Controls.Add(this._header);
            this.Name = "ServerManagerView";
            this._footer.Panel.ResumeLayout(false);
            this._footer.Panel.PerformLayout();
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            this._flowLayout.ResumeLayout(false);
            this._flowLayout.PerformLayout();
            this._table.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._marqueProgress.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

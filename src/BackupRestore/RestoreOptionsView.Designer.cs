using UserControls = Garvanex.Controls.UserControls;

namespace Garvanex.Wizards.BackupRestore
{
  partial class RestoreOptionsView
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private Controls.Layouts.GarvanexTableLayoutPanel _table;
    private Controls.Controls.GarvanexLabel _caption;
    private UserControls.GarvanexCheckBox _configuration;
    private UserControls.GarvanexCheckBox _audit;
    private UserControls.GarvanexCheckBox _events;
    private UserControls.GarvanexMemoBox _description;
    private UserControls.GarvanexCheckBox _vca;
    private UserControls.GarvanexCheckBox _tags;
    private UserControls.GarvanexCheckBox _cloud;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RestoreOptionsView));
            _table = new Controls.Layouts.GarvanexTableLayoutPanel();
            _tags = new UserControls.GarvanexCheckBox();
            _vca = new UserControls.GarvanexCheckBox();
            _description = new UserControls.GarvanexMemoBox();
            _events = new UserControls.GarvanexCheckBox();
            _caption = new Controls.Controls.GarvanexLabel();
            _audit = new UserControls.GarvanexCheckBox();
            _configuration = new UserControls.GarvanexCheckBox();
            _cloud = new UserControls.GarvanexCheckBox();
            _footer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_panel)).BeginInit();
            _panel.SuspendLayout();
            _table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_tags.CheckEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_vca.CheckEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_description.MemoEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_events.CheckEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_audit.CheckEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_configuration.CheckEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_cloud.CheckEditProperties)).BeginInit();
            SuspendLayout();
            // 
            // _header
            // 
            resources.ApplyResources(_header, "_header");
            // 
            // _footer
            // 
            resources.ApplyResources(_footer, "_footer");
            // 
            // _footer.Panel
            // 
            resources.ApplyResources(_footer.Panel, "_footer.Panel");
            // 
            // _panel
            // 
            _panel.Controls.Add(_table);
            resources.ApplyResources(_panel, "_panel");
            // 
            // _table
            // 
            resources.ApplyResources(_table, "_table");
            _table.BackColor = System.Drawing.Color.Transparent;
            _table.Controls.Add(_cloud, 1, 7);
            _table.Controls.Add(_tags, 1, 6);
            _table.Controls.Add(_vca, 1, 5);
            _table.Controls.Add(_description, 1, 8);
            _table.Controls.Add(_events, 1, 4);
            _table.Controls.Add(_caption, 1, 1);
            _table.Controls.Add(_audit, 1, 3);
            _table.Controls.Add(_configuration, 1, 2);
            _table.LineColor = System.Drawing.Color.Empty;
            _table.LineWidth = 0F;
            _table.Name = "_table";
            // 
            // _tags
            // 
            resources.ApplyResources(_tags, "_tags");
            _tags.Checked = false;
            _tags.CheckEditProperties.Caption = resources.GetString("_tags.CheckEditProperties.Caption");
            _tags.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            _table.SetColumnSpan(_tags, 2);
            _tags.IsDescriptionVisible = true;
            _tags.Name = "_tags";
            // 
            // _vca
            // 
            resources.ApplyResources(_vca, "_vca");
            _vca.Checked = false;
            _vca.CheckEditProperties.Caption = resources.GetString("_vca.CheckEditProperties.Caption");
            _vca.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            _table.SetColumnSpan(_vca, 2);
            _vca.IsDescriptionVisible = true;
            _vca.Name = "_vca";
            // 
            // _description
            // 
            resources.ApplyResources(_description, "_description");
            _table.SetColumnSpan(_description, 2);
            this._description.EditMaximumSize = new System.Drawing.Size(0, 0);
            _description.MemoEditProperties.PreferredHeightLinesCount = 2;
            _description.MemoEditProperties.ReadOnly = true;
            _description.Name = "_description";
            // 
            // _events
            // 
            resources.ApplyResources(_events, "_events");
            _events.Checked = false;
            _events.CheckEditProperties.Caption = resources.GetString("_events.CheckEditProperties.Caption");
            _events.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            _table.SetColumnSpan(_events, 2);
            _events.IsDescriptionVisible = true;
            _events.Name = "_events";
            // 
            // _caption
            // 
            _table.SetColumnSpan(_caption, 2);
            _caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Head5;
            _caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Head5;
            _caption.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(_caption, "_caption");
            _caption.Name = "_caption";
            // 
            // _audit
            // 
            resources.ApplyResources(_audit, "_audit");
            _audit.Checked = false;
            _audit.CheckEditProperties.Caption = resources.GetString("_audit.CheckEditProperties.Caption");
            _audit.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            _table.SetColumnSpan(_audit, 2);
            _audit.IsDescriptionVisible = true;
            _audit.Name = "_audit";
            // 
            // _configuration
            // 
            resources.ApplyResources(_configuration, "_configuration");
            _configuration.Checked = false;
            _configuration.CheckEditProperties.Caption = resources.GetString("_configuration.CheckEditProperties.Caption");
            _configuration.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            _table.SetColumnSpan(_configuration, 2);
            _configuration.IsDescriptionVisible = true;
            _configuration.Name = "_configuration";
            // 
            // _cloud
            // 
            resources.ApplyResources(_cloud, "_cloud");
            _cloud.Checked = false;
            _cloud.CheckEditProperties.Caption = resources.GetString("_cloud.CheckEditProperties.Caption");
            _cloud.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            _table.SetColumnSpan(_cloud, 2);
            _cloud.IsDescriptionVisible = true;
            _cloud.Name = "_cloud";
            //
            // $this
            //
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            IsExitVisible = false;
            Name = "RestoreOptionsView";
            _footer.ResumeLayout(false);
            _footer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_panel)).EndInit();
            _panel.ResumeLayout(false);
            _panel.PerformLayout();
            _table.ResumeLayout(false);
            _table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_tags.CheckEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_vca.CheckEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_description.MemoEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_events.CheckEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_audit.CheckEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_configuration.CheckEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_cloud.CheckEditProperties)).EndInit();
            ResumeLayout(false);
            PerformLayout();

    }

    #endregion
  }
}

/*
 * Builds a backup options form and two-way binds it to BackupRestoreViewModel.BackupViewModel.
 * Each of six check boxes has its value bound to an Include flag and its Enabled state bound to
 * the matching AllowChange flag. The cloud box is also shown or hidden through AllowCloud. A memo
 * box edits Description, and a read-only filename box shows Filename, with a button beside it that
 * runs SelectFileCommand. Previous, Next and Cancel go to the wizard commands. InitializeComponent
 * places every control in one table inside a scrollable container, and SetupCheckBox applies
 * shared setup to each check box.
 */
#region using

using Garvanex.Controls.Controls;
using Garvanex.Controls.Editors.CustomTextEdit;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Windows.Forms;
using Garvanex.Controls.BaseUserControls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Garvanex.Controls.Editors.CustomIconTextEdit;
#endregion

namespace Garvanex.Wizards.BackupRestore
{
  public class BackupOptionsView : BackupRestorePageView
  {
    #region FIELDS
    private IContainer components;
    private GarvanexTableLayoutPanel _table;
    private GarvanexLabel _caption;
    private GarvanexIconEditBox _filename;
    private GarvanexMemoBox _description;
    /// <summary>
    /// Scrollable wrapper docked to the top that holds _table, so rows that do not fit in _panel
    /// can be scrolled.
    /// </summary>
    private GarvanexScrollableControl _container;
    private GarvanexCheckBox _tags;
    private GarvanexCheckBox _vca;
    private GarvanexCheckBox _events;
    private GarvanexCheckBox _audit;
    private GarvanexCheckBox _configuration;
    private GarvanexCheckBox _cloud;
    #endregion

    #region CONSTRUCTOR
    public BackupOptionsView()
    {
      InitializeComponent();
    }
    #endregion

    #region OVERRIDED
    /// <summary>
    /// Bindings target each box's inner CheckEdit. A box can show a value that the user cannot
    /// change when its AllowChange flag is false.
    /// </summary>
    protected override void BindViewModel()
    {
      base.BindViewModel();
      
      ControlBindings.AddBinding(_configuration.CheckEdit, x => x.EditValue, BackupRestoreViewModel.BackupViewModel, x => x.IncludeConfiguration);
      ControlBindings.AddBinding(_configuration.CheckEdit, x => x.Enabled, BackupRestoreViewModel.BackupViewModel, x => x.AllowChangeConfiguration);
      
      ControlBindings.AddBinding(_events.CheckEdit, x => x.EditValue, BackupRestoreViewModel.BackupViewModel, x => x.IncludeEvents);
      ControlBindings.AddBinding(_events.CheckEdit, x => x.Enabled, BackupRestoreViewModel.BackupViewModel, x => x.AllowChangeEvents);

      ControlBindings.AddBinding(_audit.CheckEdit, x => x.EditValue, BackupRestoreViewModel.BackupViewModel, x => x.IncludeAudit);
      ControlBindings.AddBinding(_audit.CheckEdit, x => x.Enabled, BackupRestoreViewModel.BackupViewModel, x => x.AllowChangeAudit);

      ControlBindings.AddBinding(_vca.CheckEdit, x => x.EditValue, BackupRestoreViewModel.BackupViewModel, x => x.IncludeVca);
      ControlBindings.AddBinding(_vca.CheckEdit, x => x.Enabled, BackupRestoreViewModel.BackupViewModel, x => x.AllowChangeVca);

      ControlBindings.AddBinding(_tags.CheckEdit, x => x.EditValue, BackupRestoreViewModel.BackupViewModel, x => x.IncludeTags);
      ControlBindings.AddBinding(_tags.CheckEdit, x => x.Enabled, BackupRestoreViewModel.BackupViewModel, x => x.AllowChangeTags);

      ControlBindings.AddBinding(_cloud.CheckEdit, x => x.EditValue, BackupRestoreViewModel.BackupViewModel, x => x.IncludeCloud);
      ControlBindings.AddBinding(_cloud.CheckEdit, x => x.Enabled, BackupRestoreViewModel.BackupViewModel, x => x.AllowChangeCloud);
      // This binds the whole _cloud control rather than its CheckEdit, so AllowCloud hides the box
      // together with its description.
      ControlBindings.AddBinding(_cloud, x => x.Visible, BackupRestoreViewModel.BackupViewModel, x => x.AllowCloud);

      ControlBindings.AddBinding(_description.MemoEdit, x => x.EditValue, BackupRestoreViewModel.BackupViewModel, x => x.Description);
  
      ControlBindings.AddCommandBinding(_filename.GarvanexIconTextEditButton.SimpleButton, 
        BackupRestoreViewModel.BackupViewModel.SelectFileCommand);

      // The edit is read-only and the binding is one-way, so the shown path changes only when the
      // view model's Filename changes.
      ControlBindings.AddOneWayBinding(_filename.GarvanexIconTextEditButton.IconTextEdit, x => x.Text,
        BackupRestoreViewModel.BackupViewModel, x => x.Filename);

      ControlBindings.AddCommandBinding(_previous, BackupRestoreViewModel.PreviousCommand);
      ControlBindings.AddCommandBinding(_next, BackupRestoreViewModel.NextCommand);
      ControlBindings.AddCommandBinding(_cancel, BackupRestoreViewModel.CancelCommand);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    #region DESIGNER
    /// <summary>
    /// Layout is suspended and each editor's properties are put in BeginInit before any property is
    /// set, then resumed in the same order afterwards. Table rows run: caption 1, configuration 2,
    /// audit 3, events 4, vca 5, tags 6, cloud 7, description 8, filename 9, all in column 1
    /// spanning two columns.
    /// </summary>
    private void InitializeComponent()
    {
      components = new Container();
      var resources = new ComponentResourceManager(typeof(BackupOptionsView));
      _table = new GarvanexTableLayoutPanel();
      _cloud = new GarvanexCheckBox();
      _tags = new GarvanexCheckBox();
      _vca = new GarvanexCheckBox();
      _filename = new GarvanexIconEditBox();
      _events = new GarvanexCheckBox();
      _caption = new GarvanexLabel();
      _audit = new GarvanexCheckBox();
      _configuration = new GarvanexCheckBox();
      _description = new GarvanexMemoBox();
      _container = new GarvanexScrollableControl();
      _footer.SuspendLayout();
      ((ISupportInitialize)_panel).BeginInit();
      _panel.SuspendLayout();
      _table.SuspendLayout();
      ((ISupportInitialize)_cloud.CheckEditProperties).BeginInit();
      ((ISupportInitialize)_tags.CheckEditProperties).BeginInit();
      ((ISupportInitialize)_vca.CheckEditProperties).BeginInit();
      ((ISupportInitialize)_filename.IconTextEditProperties).BeginInit();
      ((ISupportInitialize)_events.CheckEditProperties).BeginInit();
      ((ISupportInitialize)_audit.CheckEditProperties).BeginInit();
      ((ISupportInitialize)_configuration.CheckEditProperties).BeginInit();
      ((ISupportInitialize)_description.MemoEditProperties).BeginInit();
      _container.Panel.SuspendLayout();
      _container.SuspendLayout();
      SuspendLayout();
      // 
      // _header
      // 
      resources.ApplyResources(_header, "_header");
      // 
      // _footer
      // 
      resources.ApplyResources(_footer, "_footer");
      resources.ApplyResources(_footer.Panel, "_footer.Panel");
      // 
      // _panel
      // 
      _panel.Controls.Add(_container);
      resources.ApplyResources(_panel, "_panel");
      // 
      // _table
      // 
      resources.ApplyResources(_table, "_table");
      _table.BackColor = Color.Transparent;
      _table.Controls.Add(_cloud, 1, 7);
      _table.Controls.Add(_tags, 1, 6);
      _table.Controls.Add(_vca, 1, 5);
      _table.Controls.Add(_filename, 1, 9);
      _table.Controls.Add(_events, 1, 4);
      _table.Controls.Add(_caption, 1, 1);
      _table.Controls.Add(_audit, 1, 3);
      _table.Controls.Add(_configuration, 1, 2);
      _table.Controls.Add(_description, 1, 8);
      _table.LineColor = Color.Empty;
      _table.LineWidth = 0F;
      _table.Name = "_table";
      // 
      // _cloud
      // 
      SetupCheckBox(resources, _cloud, "_cloud");
      // 
      // _tags
      // 
      SetupCheckBox(resources, _tags, "_tags");
      // 
      // _vca
      // 
      SetupCheckBox(resources, _vca, "_vca");
      // 
      // _filename
      // 
      resources.ApplyResources(_filename, "_filename");
      _table.SetColumnSpan(_filename, 2);
      _filename.EditMaximumSize = new Size(0, 0);
      _filename.IconTextEditButtonMaximumSize = new Size(0, 0);
      _filename.IconTextEditProperties.Image = null;
      _filename.IconTextEditProperties.ImageHorizontalAlignment = ImageHorizontalAlignment.Left;
      _filename.IconTextEditProperties.ReadOnly = true;
      _filename.IsButtonVisible = true;
      _filename.Name = "_filename";
      // 
      // _events
      // 
      SetupCheckBox(resources, _events, "_events");
      // 
      // _caption
      // 
      _table.SetColumnSpan(_caption, 2);
      _caption.GarvanexControlProperties.ControlStyle = ControlStyleKind.Caption;
      _caption.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Caption;
      _caption.Cursor = Cursors.Default;
      resources.ApplyResources(_caption, "_caption");
      _caption.Name = "_caption";
      // 
      // _audit
      // 
      SetupCheckBox(resources, _audit, "_audit");
      // 
      // _configuration
      // 
      SetupCheckBox(resources, _configuration, "_configuration");
      // 
      // _description
      // 
      resources.ApplyResources(_description, "_description");
      _table.SetColumnSpan(_description, 2);
      _description.EditMaximumSize = new Size(0, 0);
      _description.MemoEditProperties.PreferredHeightLinesCount = 2;
      _description.Name = "_description";
      // 
      // _container
      // 
      resources.ApplyResources(_container, "_container");
      _container.BackColor = Color.Transparent;
      _container.ControlDockStyle = DockStyle.Top;
      _container.Name = "_container";
      _container.Panel.Controls.Add(_table);
      // 
      // BackupOptionsView
      // 
      resources.ApplyResources(this, "$this");
      AutoScaleMode = AutoScaleMode.Font;
      IsExitVisible = false;
      Name = "BackupOptionsView";
      _footer.ResumeLayout(false);
      _footer.PerformLayout();
      ((ISupportInitialize)_panel).EndInit();
      _panel.ResumeLayout(false);
      _panel.PerformLayout();
      _table.ResumeLayout(false);
      _table.PerformLayout();
      ((ISupportInitialize)_cloud.CheckEditProperties).EndInit();
      ((ISupportInitialize)_tags.CheckEditProperties).EndInit();
      ((ISupportInitialize)_vca.CheckEditProperties).EndInit();
      ((ISupportInitialize)_filename.IconTextEditProperties).EndInit();
      ((ISupportInitialize)_events.CheckEditProperties).EndInit();
      ((ISupportInitialize)_audit.CheckEditProperties).EndInit();
      ((ISupportInitialize)_configuration.CheckEditProperties).EndInit();
      ((ISupportInitialize)_description.MemoEditProperties).EndInit();
      _container.Panel.ResumeLayout(false);
      _container.Panel.PerformLayout();
      _container.ResumeLayout(false);
      _container.PerformLayout();
      ResumeLayout(false);
      PerformLayout();
    }

    /// <summary>
    /// Uses name as the resource key prefix, so "_tags" reads its caption from
    /// "_tags.CheckEditProperties.Caption". It calls _table.SetColumnSpan, so it must run after
    /// _table has been created.
    /// </summary>
    private void SetupCheckBox(ComponentResourceManager resources, GarvanexCheckBox checkBox, string name)
    {
      resources.ApplyResources(checkBox, name);
      // This is only the starting state. Once BindViewModel has run, the EditValue binding ties
      // the value to the matching Include flag.
      checkBox.Checked = false;
      checkBox.CheckEditProperties.Caption = resources.GetString(name + ".CheckEditProperties.Caption");
      checkBox.CheckStyle = (CheckStyles)(-2);
      _table.SetColumnSpan(checkBox, 2);
      checkBox.IsDescriptionVisible = true;
      checkBox.Name = name;
    }
    #endregion
  }
}

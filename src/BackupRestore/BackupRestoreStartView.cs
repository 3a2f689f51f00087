/*
 * The start page of the backup and restore wizard offers two check boxes, backup and restore, each
 * paired with a FlowKind value in a check edit group, so the chosen box becomes the group's value.
 * Binding connects that value two ways to the view model's FlowKind, whose change rebuilds the
 * wizard's step list, and connects the Next and Cancel buttons to the view model's commands, which
 * are enabled by the current step. Layout and texts come from the designer code and resources.
 */
using System.Drawing;
using System.Linq.Expressions;
using System.Windows.Forms;
using Garvanex.Controls.BaseUserControls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.UserControls;
using Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Controls.Layouts;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Wizards.Properties;

namespace Garvanex.Wizards.BackupRestore
{
    public class BackupRestoreStartView : BackupRestorePageView
    {
        private readonly CheckEditGroup<FlowKind> _radioEditGroup;
        private System.ComponentModel.IContainer components;
        private GarvanexTableLayoutPanel _table;
        private GarvanexLabel _caption;
        private GarvanexCheckBox _backup;
        private GarvanexCheckBox _restore;

        public BackupRestoreStartView()
        {
            InitializeComponent();

            // The group is built after InitializeComponent because _backup and _restore are only
            // created there and would still be null before it.
            _radioEditGroup = new CheckEditGroup<FlowKind>
            {
                {_backup.CheckEdit, FlowKind.Backup},
                {_restore.CheckEdit, FlowKind.Restore},
            };
        }

        protected override void BindViewModel()
        {
            base.BindViewModel();

            // Кнопки
            ControlBindings.AddCommandBinding(_next, BackupRestoreViewModel.NextCommand);
            ControlBindings.AddCommandBinding(_cancel, BackupRestoreViewModel.CancelCommand);

            // Основные поля
            ControlBindings.AddNotifyPropertyChangedBinding(_radioEditGroup, x => x.Value,
                    BackupRestoreViewModel, x => x.FlowKind);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackupRestoreStartView));
            _table = new GarvanexTableLayoutPanel();
            _caption = new GarvanexLabel();
            _restore = new GarvanexCheckBox();
            _backup = new GarvanexCheckBox();
            _footer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_panel).BeginInit();
            _panel.SuspendLayout();
            _table.SuspendLayout();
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
            _table.BackColor = Color.Transparent;
            _table.Controls.Add(_caption, 1, 1);
            _table.Controls.Add(_restore, 1, 3);
            _table.Controls.Add(_backup, 1, 2);
            _table.Name = "_table";
            // 
            // _caption
            // 
            _table.SetColumnSpan(_caption, 2);
            _caption.GarvanexControlProperties.ControlStyle = ControlStyleKind.Header;
            _caption.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Caption;
            _caption.Cursor = Cursors.Default;
            resources.ApplyResources(_caption, "_caption");
            _caption.Name = "_caption";
            // 
            // _restore
            // 
            resources.ApplyResources(_restore, "_restore");
            _restore.Checked = false;
            _restore.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            _table.SetColumnSpan(_restore, 2);
            _restore.IsDescriptionVisible = true;
            _restore.Name = "_restore";
            // 
            // _backup
            // 
            resources.ApplyResources(_backup, "_backup");
            _backup.Checked = false;
            _backup.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            _table.SetColumnSpan(_backup, 2);
            _backup.IsDescriptionVisible = true;
            _backup.Name = "_backup";
            // 
            // BackupRestoreStartView
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            IsExitVisible = false;
            IsPreviousVisible = false;
            Name = "BackupRestoreStartView";
            _footer.ResumeLayout(false);
            _footer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_panel).EndInit();
            _panel.ResumeLayout(false);
            _panel.PerformLayout();
            _table.ResumeLayout(false);
            _table.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion Windows Form Designer generated code
    }
}

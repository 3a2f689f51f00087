/*
 * Shows restore points as a read-only, single-select grid of RestorePointGridItem rows. The
 * constructor builds the designer grid, applies default UI settings, declares the columns through
 * GridViewBinder, and re-fits column widths whenever the data or the bound view model changes. A
 * RowStyle handler greys out rows whose item is not applicable.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Garvanex.Controls;
using Garvanex.Controls.Grids.Helpers;
using Garvanex.Views.Grids;
using static Garvanex.Controls.UiGlobals;
using Garvanex.Wizards.Properties;

namespace Garvanex.Wizards.BackupRestore
{
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;

    public class RestorePointsTableView : TableView
    {
        private IContainer components = null;

        public RestorePointsTableView()
        {
            // The designer settings are applied first; DefaultUi and the chained option calls run
            // afterwards and can override them.
            InitializeComponent();

            _gridView.DefaultUi();

            // Each column maps one item property, with a resource caption and a starting width
            // (200 for timestamp, name and description, 100 for the rest); the Boolean flags go
            // through YesNoFormatter and are centred, and the status goes through
            // EnumDisplayNameFormatter.
            GridViewBinder
                .AddColumn(c => c.NewColumn<RestorePointGridItem, DateTime>(Resources.RestorePointesTableView_TimestampColumnName, 200, x => x.Timestamp)
                    .FormatWith(FormaterCollection.GeneralDateTimeFormatter))
                .AddColumn(c => c.NewColumn<RestorePointGridItem, String>(Resources.RestorePointesTableView_NameColumnName, 200, x => x.Name)
                    .CompareWith(Comparers.DefaultStringComparer))
                .AddColumn(c => c.NewTextColumn<RestorePointGridItem, Version>(Resources.RestorePointesTableView_VersionColumnName, 100, x => x.Version))
                .AddColumn(c => c.NewTextColumn<RestorePointGridItem, Boolean>(Resources.RestorePointesTableView_ConfigurationColumnName, 100, x => x.HasConfiguration)
                    .FormatWith(FormaterCollection.YesNoFormatter)
                    .CompareWith(Comparers.DefaultStringComparer)
                    .AlignText(DevExpress.Utils.HorzAlignment.Center))
                .AddColumn(c => c.NewTextColumn<RestorePointGridItem, Boolean>(Resources.RestorePointesTableView_EventsColumnName, 100, x => x.HasEvents)
                    .FormatWith(FormaterCollection.YesNoFormatter)
                    .CompareWith(Comparers.DefaultStringComparer)
                    .AlignText(DevExpress.Utils.HorzAlignment.Center))
                .AddColumn(c => c.NewTextColumn<RestorePointGridItem, Boolean>(Resources.RestorePointesTableView_AuditColumnName, 100, x => x.HasAudit)
                    .FormatWith(FormaterCollection.YesNoFormatter)
                    .CompareWith(Comparers.DefaultStringComparer)
                    .AlignText(DevExpress.Utils.HorzAlignment.Center))
                .AddColumn(c => c.NewTextColumn<RestorePointGridItem, Boolean>(Resources.RestorePointesTableView_VcaColumnName, 100, x => x.HasVca)
                    .FormatWith(FormaterCollection.YesNoFormatter)
                    .CompareWith(Comparers.DefaultStringComparer)
                    .AlignText(DevExpress.Utils.HorzAlignment.Center))
                .AddColumn(c => c.NewTextColumn<RestorePointGridItem, Boolean>(Resources.RestorePointesTableView_TagsColumnName, 100, x => x.HasTags)
                    .FormatWith(FormaterCollection.YesNoFormatter)
                    .CompareWith(Comparers.DefaultStringComparer)
                    .AlignText(DevExpress.Utils.HorzAlignment.Center))
                .AddColumn(c => c.NewTextColumn<RestorePointGridItem, RestorePointStatus>(Resources.RestorePointesTableView_StatusColumnName, 100, x => x.Status)
                    .FormatWith(FormaterCollection.EnumDisplayNameFormatter)
                    .CompareWith(Comparers.DefaultStringComparer)
                    .AlignText(DevExpress.Utils.HorzAlignment.Center))
                .AddColumn(c => c.NewColumn<RestorePointGridItem, String>(Resources.RestorePointesTableView_DescriptionColumnName, 200, x => x.Description)
                    .CompareWith(Comparers.DefaultStringComparer));

            _gridView.SingleSelect().Readonly().CapitalizeColumnCaptions();

            // Widths are fitted now and again on each data manager reset or view model binding,
            // because new rows change the cell text that best-fit measures.
            _gridView.BestFitColumns();
            _gridView.RowStyle += _gridView_RowStyle;
            _gridView.DataManagerReset += (sender, e) => _gridView.BestFitColumns(); 
            ViewModelBound += (sender, e) => _gridView.BestFitColumns();
        }

        private void _gridView_RowStyle(Object sender, RowStyleEventArgs e)
        {
            // The cast yields null for a handle with no RestorePointGridItem behind it, and such
            // rows keep the default appearance.
            var row = _gridView.GetRow(e.RowHandle) as RestorePointGridItem;

            if (row != null)
            {
                if (!row.IsApplicable)
                {
                    e.Appearance.ForeColor = UiGlobals.DisabledTextColor;
                    // HighPriority makes this fore colour win over the focused and selected row
                    // appearance, so a row that is not applicable stays grey even while selected.
                    e.HighPriority = true;
                }
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the grid from the TableView base as a flat, non-editable list with no grouping,
        /// filtering, find panel, column moving, indicator or grid lines; colours and fonts are
        /// read from the resource file.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(RestorePointsTableView));
            ((ISupportInitialize)(_grid)).BeginInit();
            ((ISupportInitialize)(_gridView)).BeginInit();
            SuspendLayout();

            resources.ApplyResources(_grid, "_grid");
            _gridView.Appearance.FocusedRow.BackColor = ((Color)(resources.GetObject("_gridView.Appearance.FocusedRow.BackColor")));
            _gridView.Appearance.FocusedRow.Options.UseBackColor = true;
            _gridView.Appearance.HeaderPanel.Font = ((Font)(resources.GetObject("_gridView.Appearance.HeaderPanel.Font")));
            _gridView.Appearance.HeaderPanel.ForeColor = ((Color)(resources.GetObject("_gridView.Appearance.HeaderPanel.ForeColor")));
            _gridView.Appearance.HeaderPanel.Options.UseFont = true;
            _gridView.Appearance.HeaderPanel.Options.UseForeColor = true;
            _gridView.Appearance.HideSelectionRow.BackColor = ((Color)(resources.GetObject("_gridView.Appearance.HideSelectionRow.BackColor")));
            _gridView.Appearance.HideSelectionRow.Options.UseBackColor = true;
            _gridView.Appearance.Row.Font = ((Font)(resources.GetObject("_gridView.Appearance.Row.Font")));
            _gridView.Appearance.Row.Options.UseFont = true;
            _gridView.Appearance.SelectedRow.BackColor = ((Color)(resources.GetObject("_gridView.Appearance.SelectedRow.BackColor")));
            _gridView.Appearance.SelectedRow.Options.UseBackColor = true;
            _gridView.AutoSelectFocusedRow = true;
            _gridView.HotTrackBackColor = Color.Empty;
            _gridView.MinRowHeight = 0;
            _gridView.OptionsBehavior.Editable = false;
            _gridView.OptionsBehavior.ReadOnly = true;
            _gridView.OptionsCustomization.AllowColumnMoving = false;
            _gridView.OptionsCustomization.AllowFilter = false;
            _gridView.OptionsCustomization.AllowGroup = false;
            _gridView.OptionsCustomization.AllowQuickHideColumns = false;
            _gridView.OptionsDetail.EnableMasterViewMode = false;
            _gridView.OptionsFilter.AllowFilterEditor = false;
            _gridView.OptionsFind.AllowFindPanel = false;
            _gridView.OptionsMenu.EnableFooterMenu = false;
            _gridView.OptionsMenu.EnableGroupPanelMenu = false;
            _gridView.OptionsMenu.ShowSplitItem = false;
            _gridView.OptionsNavigation.UseTabKey = false;
            _gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            _gridView.OptionsSelection.EnableAppearanceHideSelection = false;
            _gridView.OptionsView.ShowGroupExpandCollapseButtons = false;
            _gridView.OptionsView.ShowGroupPanel = false;
            _gridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            _gridView.OptionsView.ShowIndicator = false;
            _gridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            _header.HeaderOptions.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.BigLabeledControl;
            _header.HeaderOptions.IsFormHeader = false;
            _header.HeaderOptions.Text = "Restore points";
            _header.IsButtonPanelVisible = false;
            resources.ApplyResources(_header, "_header");
            resources.ApplyResources(this, "$this");
            Name = "RestorePointsTableView";
            ((ISupportInitialize)(_grid)).EndInit();
            ((ISupportInitialize)(_gridView)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

/*
 * A wizard step where the user types a license key, then activates or cancels. The constructor
 * builds the controls and links the key box to an error manager. BindViewModel points that manager
 * at LicenseActivationWizardViewModel, keeps the header caption in step with Step, binds the key
 * box to LicenseKey, and wires both footer buttons to the view model's commands. UnbindViewModel
 * undoes all of this.
 */
#region Usings

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;

using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

#endregion

namespace Garvanex.Wizards.ActivationWizard
{
    public class ActivateOnlineEditView : ActivationWizardStepView
    {
        #region Fields

        private readonly DxPropertyErrorManager _errorManager;
        private IContainer components;
        private GarvanexViewHeaderControl _header;
        private GarvanexViewFooterControl _footer;
        protected internal GarvanexTableLayoutPanel _bottomTableLayout;
        protected GarvanexFlowLayoutPanel RightCommandPanel;
        protected GarvanexSimpleButton _activate;
        protected GarvanexSimpleButton _cancel;
        private GarvanexPanel _panel;
        private GarvanexTableLayoutPanel _table;
        private GarvanexLabel _caption;
        private GarvanexTextEdit _licenseKey;
        private GarvanexLabel garvanexLabel2;
        private GarvanexLabel garvanexLabel1;

        #endregion

        #region Constructors

        public ActivateOnlineEditView()
        {
            InitializeComponent();
            
            // The key box must exist before it is linked, so this runs after InitializeComponent;
            // the manager has no data source until BindViewModel.
            _errorManager = new DxPropertyErrorManager(this);
            DxBiningUtils.SetupErrorProvider(_licenseKey, _errorManager);
        }

        #endregion

        #region IView Implementation
        protected override String GetStepName()
        {
            return Properties.Resources.ActivateOnlineEditView_StepName;
        }

        protected override void BindViewModel()
        {
            _errorManager.DataSource = LicenseActivationWizardViewModel;
            
            //header
            ControlBindings.AddOneWayBinding(_header, 
                    x => x.Text, 
                    LicenseActivationWizardViewModel, 
                    x => x.Step, 
                    stepNumber => ActivationWizardStepViewHelper.GetStepCaption(stepNumber, GetStepName()));
            
            // The box upper-cases typed characters, so typed keys reach LicenseKey in upper case.
            ControlBindings.AddBinding(_licenseKey, 
                    x => x.Text, 
                    LicenseActivationWizardViewModel, 
                    x => x.LicenseKey);
            
            ControlBindings.AddCommandBinding(_activate, LicenseActivationWizardViewModel.ActivateCommand);
            ControlBindings.AddCommandBinding(_cancel, LicenseActivationWizardViewModel.CancelCommand);
        }

        protected override void UnbindViewModel()
        {
            _errorManager.DataSource = null;

            // Removes every binding made in BindViewModel, including the header and button
            // bindings, so binding again does not add duplicates.
            ControlBindings.Clear();
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Each container's layout is suspended first and resumed only after setup, so layout runs
        /// once; texts and sizes come from the resource file.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ActivateOnlineEditView));
            _footer = new GarvanexViewFooterControl();
            _bottomTableLayout = new GarvanexTableLayoutPanel();
            RightCommandPanel = new GarvanexFlowLayoutPanel();
            _activate = new GarvanexSimpleButton();
            _cancel = new GarvanexSimpleButton();
            _panel = new GarvanexPanel();
            _table = new GarvanexTableLayoutPanel();
            _caption = new GarvanexLabel();
            _licenseKey = new GarvanexTextEdit();
            garvanexLabel2 = new GarvanexLabel();
            garvanexLabel1 = new GarvanexLabel();
            _header = new GarvanexViewHeaderControl();
            _footer.Panel.SuspendLayout();
            _footer.SuspendLayout();
            _bottomTableLayout.SuspendLayout();
            RightCommandPanel.SuspendLayout();
            ((ISupportInitialize)_panel).BeginInit();
            _panel.SuspendLayout();
            _table.SuspendLayout();
            ((ISupportInitialize)_licenseKey.Properties).BeginInit();
            SuspendLayout();
            // 
            // _footer
            // 
            resources.ApplyResources(_footer, "_footer");
            _footer.Name = "_footer";
            // 
            // _footer.Panel
            // 
            resources.ApplyResources(_footer.Panel, "_footer.Panel");
            _footer.Panel.BackColor = Color.WhiteSmoke;
            _footer.Panel.Controls.Add(_bottomTableLayout);
            _footer.Panel.Name = "Panel";
            // 
            // _bottomTableLayout
            // 
            resources.ApplyResources(_bottomTableLayout, "_bottomTableLayout");
            _bottomTableLayout.BackColor = Color.Transparent;
            _bottomTableLayout.Controls.Add(RightCommandPanel, 1, 0);
            _bottomTableLayout.Name = "_bottomTableLayout";
            // 
            // RightCommandPanel
            // 
            resources.ApplyResources(RightCommandPanel, "RightCommandPanel");
            RightCommandPanel.Controls.Add(_activate);
            RightCommandPanel.Controls.Add(_cancel);
            RightCommandPanel.GarvanexControlProperties.ControlStyle = ControlStyleKind.CommandPanel;
            RightCommandPanel.Name = "RightCommandPanel";
            // 
            // _activate
            // 
            resources.ApplyResources(_activate, "_activate");
            _activate.GarvanexControlProperties.ControlStyle = ControlStyleKind.CommandButton;
            _activate.GarvanexControlProperties.UiStyleConrtollerStyle = Style.FooterButton;
            _activate.Name = "_activate";
            _activate.ShowFocusRectangle = DefaultBoolean.True;
            // 
            // _cancel
            // 
            resources.ApplyResources(_cancel, "_cancel");
            _cancel.GarvanexControlProperties.ControlStyle = ControlStyleKind.CommandButton;
            _cancel.GarvanexControlProperties.UiStyleConrtollerStyle = Style.FooterButton;
            _cancel.Name = "_cancel";
            _cancel.ShowFocusRectangle = DefaultBoolean.True;
            // 
            // _panel
            // 
            resources.ApplyResources(_panel, "_panel");
            _panel.BorderStyle = BorderStyles.NoBorder;
            _panel.ContentImage = (Image)resources.GetObject("_panel.ContentImage");
            _panel.ContentImageAlignment = ContentAlignment.TopLeft;
            _panel.ContentImageOffset = new Point(20, 20);
            _panel.Controls.Add(_table);
            _panel.Name = "_panel";
            // 
            // _table
            // 
            resources.ApplyResources(_table, "_table");
            _table.BackColor = Color.Transparent;
            _table.Controls.Add(_caption, 2, 1);
            _table.Controls.Add(_licenseKey, 2, 2);
            _table.Controls.Add(garvanexLabel2, 2, 4);
            _table.Controls.Add(garvanexLabel1, 1, 2);
            _table.Name = "_table";
            // 
            // _caption
            // 
            _table.SetColumnSpan(_caption, 2);
            _caption.GarvanexControlProperties.ControlStyle = ControlStyleKind.Standard;
            _caption.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Caption;
            _caption.Cursor = Cursors.Default;
            resources.ApplyResources(_caption, "_caption");
            _caption.Name = "_caption";
            // 
            // _licenseKey
            // 
            _licenseKey.GarvanexControlProperties.ControlStyle = ControlStyleKind.Standard;
            _licenseKey.GarvanexControlProperties.UiStyleConrtollerStyle = Style.TextEdit;
            resources.ApplyResources(_licenseKey, "_licenseKey");
            _licenseKey.Name = "_licenseKey";
            _licenseKey.Properties.CharacterCasing = CharacterCasing.Upper;
            // 
            // garvanexLabel2
            // 
            garvanexLabel2.AllowHtmlString = true;
            resources.ApplyResources(garvanexLabel2, "garvanexLabel2");
            _table.SetColumnSpan(garvanexLabel2, 2);
            garvanexLabel2.GarvanexControlProperties.ControlStyle = ControlStyleKind.HtmlLabel;
            garvanexLabel2.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Hint;
            garvanexLabel2.Name = "garvanexLabel2";
            garvanexLabel2.OpenHyperlinks = true;
            // 
            // garvanexLabel1
            // 
            garvanexLabel1.GarvanexControlProperties.ControlStyle = ControlStyleKind.Standard;
            garvanexLabel1.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Label;
            resources.ApplyResources(garvanexLabel1, "garvanexLabel1");
            garvanexLabel1.Name = "garvanexLabel1";
            // 
            // _header
            // 
            resources.ApplyResources(_header, "_header");
            resources.ApplyResources(_header.ControlPanel, "_header.Panel");
            _header.ControlPanel.Name = "Panel";
            _header.HeaderMode = GarvanexViewHeaderControl.ViewHeaderControlMode.Wizard;
            _header.IsFormHeader = true;
            _header.Name = "_header";
            _header.TabStop = false;
            // 
            // ActivateOnlineEditView
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_panel);
            Controls.Add(_footer);
            Controls.Add(_header);
            Name = "ActivateOnlineEditView";
            _footer.Panel.ResumeLayout(false);
            _footer.Panel.PerformLayout();
            _footer.ResumeLayout(false);
            _footer.PerformLayout();
            _bottomTableLayout.ResumeLayout(false);
            _bottomTableLayout.PerformLayout();
            RightCommandPanel.ResumeLayout(false);
            RightCommandPanel.PerformLayout();
            ((ISupportInitialize)_panel).EndInit();
            _panel.ResumeLayout(false);
            _panel.PerformLayout();
            _table.ResumeLayout(false);
            _table.PerformLayout();
            ((ISupportInitialize)_licenseKey.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
   }
}

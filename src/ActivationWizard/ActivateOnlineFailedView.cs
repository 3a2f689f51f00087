/*
 * Shows the wizard step reached when online activation fails. The step displays the license key
 * read-only, the failure reason and a button that starts over. BindViewModel ties these controls
 * to the shared wizard view model: the header, caption and restart label follow the step number or
 * activation type, the reason follows FailureReason, and the exit and restart buttons run the
 * model's ExitCommand and CancelCommand. UnbindViewModel drops every binding at once.
 */
using Garvanex.Controls.Controls;
using Garvanex.Controls.Extensions;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Controls.Layouts;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Exceptions;
using Garvanex.Infrastructure.Extensions;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UiTools = Garvanex.Controls.UiGlobals;

namespace Garvanex.Wizards.ActivationWizard
{
    public class ActivateOnlineFailedView : ActivationWizardStepView
    {
        #region  Fields 

        private IContainer components;
        private Garvanex.Controls.UserControls.GarvanexViewHeaderControl _header;
        private Garvanex.Controls.UserControls.GarvanexViewFooterControl _footer;
        protected internal GarvanexTableLayoutPanel _bottomTableLayout;
        protected GarvanexFlowLayoutPanel RightCommandPanel;
        protected GarvanexSimpleButton _exit;
        private GarvanexPanel _panel;
        private GarvanexTableLayoutPanel _table;
        private GarvanexLabel _caption;
        private GarvanexTextEdit _licenseKey;
        private GarvanexLabel _reason;
        private GarvanexSimpleButton _restart;

        #endregion

        #region  Constructors 

        public ActivateOnlineFailedView()
        {
            InitializeComponent();
        }

        #endregion

        
        #region  Methods 

        /// <summary>
        /// Picks one of two resource strings, depending on whether the view model's activation type
        /// counts as an upgrade for ActivationWizardStepViewHelper.IsUgrade.
        /// </summary>
        protected override string GetStepName()
        {
            return ActivationWizardStepViewHelper.IsUgrade(LicenseActivationWizardViewModel.ActivationType) ? Properties.Resources.ActivateOnlineFailedView_StepName_IsUgrade : Properties.Resources.ActivateOnlineFailedView_StepName_IsNotUgrade;
        }

        /// <summary>
        /// The activationType argument passed in by the binding is not read here; the choice is
        /// made from the view model's current ActivationType instead.
        /// </summary>
        private string GetCaptionText(ActivationType activationType)
        {
            return ActivationWizardStepViewHelper.IsUgrade(LicenseActivationWizardViewModel.ActivationType) ? Properties.Resources.ActivateOnlineFailedView_CaptionText_IsUgrade : Properties.Resources.ActivateOnlineFailedView_CaptionText_IsNotUgrade;
        }
        /// <summary>
        /// Every binding here is stored in ControlBindings, so the single Clear call in
        /// UnbindViewModel removes all of them.
        /// </summary>
        protected override void BindViewModel()
        {
            // The header text is rebuilt each time Step changes, so the same view shows the right
            // step number wherever it sits in the sequence.
            ControlBindings.AddOneWayBinding(_header, x => x.Text, LicenseActivationWizardViewModel, x => x.Step, 
                                             (stepNumber) => ActivationWizardStepViewHelper.GetStepCaption(stepNumber, GetStepName()));
            ControlBindings.AddOneWayBinding(_caption, x => x.Text, LicenseActivationWizardViewModel, x => x.ActivationType, GetCaptionText);
            // Unlike the other text bindings, this one goes through AddBinding rather than
            // AddOneWayBinding; the editor itself is set ReadOnly in InitializeComponent.
            ControlBindings.AddBinding(_licenseKey, x => x.Text, LicenseActivationWizardViewModel, x => x.LicenseKey);
            ControlBindings.AddCommandBinding(_exit, LicenseActivationWizardViewModel.ExitCommand);
            ControlBindings.AddOneWayBinding(_reason, x => x.Text, LicenseActivationWizardViewModel, x => x.FailureReason);
            // The restart button runs CancelCommand, not a separate restart command, and is bound
            // with extra options and a false flag that the exit binding does not pass.
            ControlBindings.AddCommandBinding(_restart, LicenseActivationWizardViewModel.CancelCommand, BindingOptions.Default, false);
            // The restart label follows ActivationType, and GetRestartCaption reads the value the
            // binding passes in.
            ControlBindings.AddOneWayBinding(_restart, x => x.Text, LicenseActivationWizardViewModel, x => x.ActivationType, GetRestartCaption);
        }

        /// <summary>
        /// Removes every binding added in BindViewModel in one call.
        /// </summary>
        protected override void UnbindViewModel()
        {
            ControlBindings.Clear();
        }

        private string GetRestartCaption(ActivationType activationType)
        {
            return ActivationWizardStepViewHelper.IsUgrade(activationType) ? Properties.Resources.ActivateOnlineFailedView_RestartCaption_IsUgrade : Properties.Resources.ActivateOnlineFailedView_RestartCaption_IsNotUgrade;
        }

        #endregion


        #region  Dispose and InitializeComponent 

        /// <summary>
        /// Frees the designer container only during an explicit dispose, then lets the base view
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the header, then the content panel holding a table with the caption,
        /// key, reason and restart button, then a footer with the exit button at the right. Layout
        /// on each container is suspended until all children are added and resumed at the end, in
        /// the reverse order.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ActivateOnlineFailedView));
            _panel = new GarvanexPanel();
            _table = new GarvanexTableLayoutPanel();
            _caption = new GarvanexLabel();
            _licenseKey = new GarvanexTextEdit();
            _reason = new GarvanexLabel();
            _restart = new GarvanexSimpleButton();
            _footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            _bottomTableLayout = new GarvanexTableLayoutPanel();
            RightCommandPanel = new GarvanexFlowLayoutPanel();
            _exit = new GarvanexSimpleButton();
            _header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            _panel.BeginInit();
            _panel.SuspendLayout();
            _table.SuspendLayout();
            ((ISupportInitialize)_licenseKey.Properties).BeginInit();
            _footer.Panel.SuspendLayout();
            _footer.SuspendLayout();
            _bottomTableLayout.SuspendLayout();
            RightCommandPanel.SuspendLayout();
            SuspendLayout();
            // 
            // _panel
            // 
            resources.ApplyResources(_panel, "_panel");
            _panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            _panel.ContentImage = Images.bg_275_registration;
            _panel.ContentImageAlignment = ContentAlignment.TopLeft;
            _panel.ContentImageOffset = new Point(20, 20);
            _panel.Controls.Add(_table);
            _panel.Name = "_panel";
            // 
            // _table
            // 
            resources.ApplyResources(_table, "_table");
            _table.BackColor = Color.Transparent;
            _table.Controls.Add(_caption, 1, 1);
            _table.Controls.Add(_licenseKey, 1, 2);
            _table.Controls.Add(_reason, 1, 4);
            _table.Controls.Add(_restart, 1, 5);
            _table.Name = "_table";
            _table.SetColumnSpan(_caption, 2);
            _caption.GarvanexControlProperties.ControlStyle = ControlStyleKind.RegularLabel;
            _caption.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Label;
            resources.ApplyResources(_caption, "_caption");
            _caption.Name = "_caption";
            _licenseKey.GarvanexControlProperties.ControlStyle = ControlStyleKind.RegularLabel;
            _licenseKey.GarvanexControlProperties.UiStyleConrtollerStyle = Style.LicenseKey;
            resources.ApplyResources(_licenseKey, "_licenseKey");
            _licenseKey.Name = "_licenseKey";
            _licenseKey.Properties.CharacterCasing = CharacterCasing.Upper;
            _licenseKey.Properties.ReadOnly = true;
            _reason.AllowHtmlString = true;
            resources.ApplyResources(_reason, "_reason");
            _table.SetColumnSpan(_reason, 2);
            _reason.GarvanexControlProperties.ControlStyle = ControlStyleKind.SmallItalicLabel;
            _reason.GarvanexControlProperties.UiStyleConrtollerStyle = Style.ErrorSmallLabel;
            _reason.Name = "_reason";
            _reason.OpenHyperlinks = true;
            resources.ApplyResources(_restart, "_restart");
            _table.SetColumnSpan(_restart, 2);
            _restart.GarvanexControlProperties.ControlStyle = ControlStyleKind.MiddleSizedButton;
            _restart.GarvanexControlProperties.UiStyleConrtollerStyle = Style.RestartLicense;
            _restart.Name = "_restart";
            // 
            // _footer
            // 
            resources.ApplyResources(_footer, "_footer");
            _footer.Name = "_footer";
            // 
            // footer.Panel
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
            RightCommandPanel.Controls.Add(_exit);
            RightCommandPanel.GarvanexControlProperties.ControlStyle = ControlStyleKind.PlainStylePanel;
            RightCommandPanel.Name = "RightCommandPanel";
            // 
            // _exit
            // 
            resources.ApplyResources(_exit, "_exit");
            _exit.GarvanexControlProperties.ControlStyle = ControlStyleKind.NormalButton;
            _exit.GarvanexControlProperties.UiStyleConrtollerStyle = Style.RestartLicense;
            _exit.Name = "_exit";
            _exit.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _header
            // 
            resources.ApplyResources(_header, "_header");
            _header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.Steps;
            _header.IsFormHeader = true;
            _header.Name = "_header";
            _header.TabStop = false;
            // 
            // ActivateOnlineFailedView
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_panel);
            Controls.Add(_footer);
            Controls.Add(_header);
            Name = "ActivateOnlineFailedView";
            _panel.EndInit();
            _panel.ResumeLayout(false);
            _panel.PerformLayout();
            _table.ResumeLayout(false);
            _table.PerformLayout();
            ((ISupportInitialize)_licenseKey.Properties).EndInit();
            _footer.Panel.ResumeLayout(false);
            _footer.Panel.PerformLayout();
            _footer.ResumeLayout(false);
            _footer.PerformLayout();
            _bottomTableLayout.ResumeLayout(false);
            _bottomTableLayout.PerformLayout();
            RightCommandPanel.ResumeLayout(false);
            RightCommandPanel.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}

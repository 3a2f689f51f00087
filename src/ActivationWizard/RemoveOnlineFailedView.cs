/*
 * Shows the wizard step for a failed online removal, with a caption, a failure reason and a
 * restart button over a background image, and an exit button in the footer. InitializeComponent
 * builds and nests these controls, taking text and layout from this type's resources by control
 * name. BindViewModel then links them to the wizard view model: the header follows Step, the
 * reason follows FailureReason, exit runs ExitCommand and restart runs CancelCommand.
 */
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Wizards.Properties;

namespace Garvanex.Wizards.ActivationWizard
{
  public class RemoveOnlineFailedView : ActivationWizardStepView
  {
    #region Fields

    private System.ComponentModel.IContainer components;
    private GarvanexViewHeaderControl _header;
    private GarvanexViewFooterControl _footer;
    protected internal GarvanexTableLayoutPanel _bottomTableLayout;
    protected GarvanexFlowLayoutPanel RightCommandPanel;
    protected GarvanexSimpleButton _exit;
    private GarvanexPanel _panel;
    private GarvanexTableLayoutPanel _table;
    private GarvanexLabel _caption;
    private GarvanexLabel _reason;
    private GarvanexSimpleButton _restart;

    #endregion

    #region Constructors

    public RemoveOnlineFailedView()
    {
      this.InitializeComponent();
    }

    #endregion

    #region Protected Methods

    protected override string GetStepName()
    {
      return Resources.RemoveOnlineFailedView_StepName;
    }

    protected override void BindViewModel()
    {
      // One-way binding rebuilds the header caption from the step number and this step's name
      // whenever Step changes, for example GetStepCaption(3, name) at step 3.
      this.ControlBindings.AddOneWayBinding<GarvanexViewHeaderControl, string, LicenseActivationWizardViewModel, int>(
        _header, x => x.Text, this.LicenseActivationWizardViewModel, x => x.Step, (int stepNumber) => ActivationWizardStepViewHelper.GetStepCaption(stepNumber, this.GetStepName()));

      this.ControlBindings.AddCommandBinding(_exit, this.LicenseActivationWizardViewModel.ExitCommand, BindingOptions.Warnings);
      this.ControlBindings.AddCommandBinding(_restart, this.LicenseActivationWizardViewModel.CancelCommand, BindingOptions.Warnings);

      // The reason label allows HTML strings and opens hyperlinks, so markup in FailureReason is
      // rendered, not shown as raw text.
      this.ControlBindings.AddBinding(_reason, x => x.Text, this.LicenseActivationWizardViewModel, x => x.FailureReason);
    }

    protected override void Dispose(bool disposing)
    {
      // Container-owned components are released only on explicit disposal, not on the finalizer
      // path.
      if ((disposing) && (components != null))
        this.components.Dispose();

      base.Dispose(disposing);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Layout is suspended on every container before the controls are configured and resumed in the
    /// same nesting afterwards, so the layout runs once over the finished tree.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoveOnlineFailedView));
      this._footer = new GarvanexViewFooterControl();
      this._bottomTableLayout = new GarvanexTableLayoutPanel();
      this.RightCommandPanel = new GarvanexFlowLayoutPanel();
      this._exit = new GarvanexSimpleButton();
      this._panel = new GarvanexPanel();
      this._table = new GarvanexTableLayoutPanel();
      this._caption = new GarvanexLabel();
      this._reason = new GarvanexLabel();
      this._restart = new GarvanexSimpleButton();
      this._header = new GarvanexViewHeaderControl();
      this._footer.Panel.SuspendLayout();
      this._footer.SuspendLayout();
      this._bottomTableLayout.SuspendLayout();
      this.RightCommandPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
      this._panel.SuspendLayout();
      this._table.SuspendLayout();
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
      this.RightCommandPanel.Controls.Add(this._exit);
      this.RightCommandPanel.GarvanexControlProperties.ControlStyle = ControlStyleKind.FooterCommandPanel;
      this.RightCommandPanel.Name = "RightCommandPanel";
      // 
      // _exit
      // 
      resources.ApplyResources(this._exit, "_exit");
      this._exit.GarvanexControlProperties.ControlStyle = ControlStyleKind.FooterButton;
      this._exit.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Button;
      this._exit.Name = "_exit";
      this._exit.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
      // 
      // _panel
      // 
      resources.ApplyResources(this._panel, "_panel");
      this._panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this._panel.ContentImage = Images.bg_275_registration;
      this._panel.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
      this._panel.ContentImageOffset = new System.Drawing.Point(20, 20);
      this._panel.Controls.Add(this._table);
      this._panel.Name = "_panel";
      // 
      // _table
      // 
      resources.ApplyResources(this._table, "_table");
      this._table.BackColor = System.Drawing.Color.Transparent;
      this._table.Controls.Add(this._caption, 1, 1);
      this._table.Controls.Add(this._reason, 1, 3);
      this._table.Controls.Add(this._restart, 1, 4);
      this._table.Name = "_table";
      // 
      // _caption
      // 
      this._table.SetColumnSpan(this._caption, 2);
      this._caption.GarvanexControlProperties.ControlStyle = ControlStyleKind.Caption;
      this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Caption;
      resources.ApplyResources(this._caption, "_caption");
      this._caption.Name = "_caption";
      // 
      // _reason
      // 
      this._reason.AllowHtmlString = true;
      resources.ApplyResources(this._reason, "_reason");
      this._table.SetColumnSpan(this._reason, 2);
      this._reason.GarvanexControlProperties.ControlStyle = ControlStyleKind.Text;
      this._reason.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Text;
      this._reason.Name = "_reason";
      this._reason.OpenHyperlinks = true;
      // 
      // _restart
      // 
      resources.ApplyResources(this._restart, "_restart");
      this._table.SetColumnSpan(this._restart, 2);
      this._restart.GarvanexControlProperties.ControlStyle = ControlStyleKind.Button;
      this._restart.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Button;
      this._restart.Name = "_restart";
      // 
      // _header
      // 
      resources.ApplyResources(this._header, "_header");
      // 
      // _header.Panel
      // 
      resources.ApplyResources(this._header.ControlPanel, "_header.Panel");
      this._header.ControlPanel.Name = "Panel";
      this._header.HeaderMode = GarvanexViewHeaderControl.ViewHeaderControlMode.Wizard;
      this._header.IsFormHeader = true;
      this._header.Name = "_header";
      this._header.TabStop = false;
      // 
      // RemoveOnlineFailedView
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this._panel);
      this.Controls.Add(this._footer);
      this.Controls.Add(this._header);
      this.Name = "RemoveOnlineFailedView";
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
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}

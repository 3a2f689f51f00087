/*
 * Builds the wizard step for upgrading a license online on top of the shared activation step view.
 * The designer code lays out a header, a footer holding the cancel button, and a panel whose table
 * holds a bold caption, two information labels (one opens hyperlinks) and the upgrade button.
 * BindViewModel keeps the header text in step with the view model's Step and wires both buttons to
 * the wizard's shared commands. The base class clears these bindings when the view model is
 * unbound.
 */
using System.ComponentModel;

using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Tools;
using Garvanex.Wizards.Properties;

namespace Garvanex.Wizards.ActivationWizard
{
	/// <summary>
	/// Представление шага онлайн-обновления лицензии.
	/// </summary>
	public class UpgradeOnlineView : ActivationWizardStepView
	{

		/// <summary>
		/// Конструктор.
		/// </summary>
		public UpgradeOnlineView()
		{
			// The base constructor has already created its own container and set ViewModelType;
			// this call builds only this step's controls.
			InitializeComponent();
		}

		#region ViewBase

		/// <inheritdoc/>
		protected override string GetStepName()
		{
			// Replaces the base null, so the header caption gets a real step name.
			return Resources.UpgradeOnlineView_StepName;
		}

		/// <inheritdoc/>
		protected override void BindViewModel()
		{
			// Each change of Step rebuilds the header text: for Step = 2 it becomes
			// GetStepCaption(2, the name from GetStepName), formatted with the resource caption
			// string.
			ControlBindings.AddOneWayBinding<GarvanexViewHeaderControl, string, LicenseActivationWizardViewModel, int>(_header,
						ctrl => ctrl.Text,
						LicenseActivationWizardViewModel,
						x => x.Step,
						stepNumber => ActivationWizardStepViewHelper.GetStepCaption(stepNumber, GetStepName()));

			// The upgrade button moves the wizard forward through NextCommand, and validation is
			// skipped.
			ControlBindings.AddCommandBinding(_upgrade, LicenseActivationWizardViewModel.NextCommand, BindingOptions.SkipValidation, null);
			// Cancel goes to the wizard's CancelCommand and also skips validation.
			ControlBindings.AddCommandBinding(_cancel, LicenseActivationWizardViewModel.CancelCommand, BindingOptions.SkipValidation, null);
		}
		#endregion

		/// <summary>
		/// See <see cref="System.Windows.Forms.Control"/>
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes this class's own container; base.Dispose then disposes the base view's
			// separate container.
			if (disposing && (_container != null))
			{
				_container.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private IContainer _container;


		private void InitializeComponent()
		{
			this._container = new System.ComponentModel.Container();
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(UpgradeOnlineView));
			this._footer = new GarvanexViewFooterControl();
			this._bottomTableLayout = new GarvanexTableLayoutPanel();
			this.RightCommandPanel = new GarvanexFlowLayoutPanel();
			this._cancel = new GarvanexSimpleButton();
			this._panel = new GarvanexPanel();
			this._table = new GarvanexTableLayoutPanel();
			this._caption = new GarvanexLabel();
			this._upgrade = new GarvanexSimpleButton();
			this.garvanexLabel4 = new GarvanexLabel();
			this.garvanexLabel1 = new GarvanexLabel();
			this._header = new GarvanexViewHeaderControl();
			this._footer.Panel.SuspendLayout();
			this._footer.SuspendLayout();
			this._bottomTableLayout.SuspendLayout();
			this.RightCommandPanel.SuspendLayout();
			this._panel.BeginInit();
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
			this.RightCommandPanel.Controls.Add(this._cancel);
			this.RightCommandPanel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FooterPanel;
			this.RightCommandPanel.Name = "RightCommandPanel";
			// 
			// _cancel
			// 
			resources.ApplyResources(this._cancel, "_cancel");
			this._cancel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.CancelButton;
			this._cancel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.None;
			this._cancel.Name = "_cancel";
			this._cancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
			// 
			// _panel
			// 
			resources.ApplyResources(this._panel, "_panel");
			this._panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._panel.ContentImage = ((System.Drawing.Image) (resources.GetObject("_panel.ContentImage")));
			this._panel.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
			this._panel.ContentImageOffset = new System.Drawing.Point(20, 20);
			this._panel.Controls.Add(this._table);
			this._panel.Name = "_panel";
			// 
			// _table
			// 
			resources.ApplyResources(this._table, "_table");
			this._table.BackColor = System.Drawing.Color.Transparent;
			this._table.Controls.Add(this.garvanexLabel1, 1, 3);
			this._table.Controls.Add(this._caption, 1, 1);
			this._table.Controls.Add(this._upgrade, 1, 4);
			this._table.Controls.Add(this.garvanexLabel4, 1, 2);
			this._table.Name = "_table";
			// 
			// garvanexLabel1
			// 
			this.garvanexLabel1.AllowHtmlString = true;
			resources.ApplyResources(this.garvanexLabel1, "garvanexLabel1");
			this._table.SetColumnSpan(this.garvanexLabel1, 2);
			this.garvanexLabel1.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.InformationLabel;
			this.garvanexLabel1.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DefaultLabel;
			this.garvanexLabel1.Cursor = System.Windows.Forms.Cursors.Default;
			this.garvanexLabel1.Name = "garvanexLabel1";
			// 
			// _caption
			// 
			this._table.SetColumnSpan(this._caption, 2);
			this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.HeaderLabel;
			this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.FontBoldLabel;
			resources.ApplyResources(this._caption, "_caption");
			this._caption.Name = "_caption";
			// 
			// _upgrade
			// 
			resources.ApplyResources(this._upgrade, "_upgrade");
			this._table.SetColumnSpan(this._upgrade, 2);
			this._upgrade.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.AcceptButton;
			this._upgrade.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.None;
			this._upgrade.Name = "_upgrade";
			// 
			// garvanexLabel4
			// 
			this.garvanexLabel4.AllowHtmlString = true;
			resources.ApplyResources(this.garvanexLabel4, "garvanexLabel4");
			this._table.SetColumnSpan(this.garvanexLabel4, 2);
			this.garvanexLabel4.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.InformationLabel;
			this.garvanexLabel4.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DefaultLabel;
			this.garvanexLabel4.Cursor = System.Windows.Forms.Cursors.Hand;
			this.garvanexLabel4.Name = "garvanexLabel4";
			this.garvanexLabel4.OpenHyperlinks = true;
			// 
			// _header
			// 
			resources.ApplyResources(this._header, "_header");
			// 
			// _header.Panel
			// 
			resources.ApplyResources(this._header.ControlPanel, "_header.Panel");
			this._header.ControlPanel.Name = "Panel";
			this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.Information;
			this._header.IsFormHeader = true;
			this._header.Name = "_header";
			this._header.TabStop = false;
			// 
			// UpgradeOnlineView
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._panel);
			this.Controls.Add(this._footer);
			this.Controls.Add(this._header);
			this.Name = "UpgradeOnlineView";
			this._footer.Panel.ResumeLayout(false);
			this._footer.Panel.PerformLayout();
			this._footer.ResumeLayout(false);
			this._footer.PerformLayout();
			this._bottomTableLayout.ResumeLayout(false);
			this._bottomTableLayout.PerformLayout();
			this.RightCommandPanel.ResumeLayout(false);
			this.RightCommandPanel.PerformLayout();
			this._panel.EndInit();
			this._panel.ResumeLayout(false);
			this._panel.PerformLayout();
			this._table.ResumeLayout(false);
			this._table.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		/// <summary>
		/// Хедер.
		/// </summary>
		private GarvanexViewHeaderControl _header;

		/// <summary>
		/// Подвал представления.
		/// </summary>
		private GarvanexViewFooterControl _footer;

		/// <summary>
		/// Лейаут панели внизу окна.
		/// </summary>
		// ReSharper disable once InconsistentNaming
		protected internal GarvanexTableLayoutPanel _bottomTableLayout;

		/// <summary>
		/// Панель с командными кнопками.
		/// </summary>
		protected GarvanexFlowLayoutPanel RightCommandPanel;

		/// <summary>
		/// Кнопка отмены.
		/// </summary>
		protected GarvanexSimpleButton _cancel;

		/// <summary>
		/// Панелька.
		/// </summary>
		private GarvanexPanel _panel;

		/// <summary>
		/// Таблица внутри панели.
		/// </summary>
		private GarvanexTableLayoutPanel _table;

		/// <summary>
		/// Заголовок.
		/// </summary>
		private GarvanexLabel _caption;

		/// <summary>
		/// Кнопка апгрейда.
		/// </summary>
		private GarvanexSimpleButton _upgrade;

		/// <summary>
		/// Линка.
		/// </summary>
		private GarvanexLabel garvanexLabel4;

		/// <summary>
		/// Лэйбл.
		/// </summary>
		private GarvanexLabel garvanexLabel1;
	}
}

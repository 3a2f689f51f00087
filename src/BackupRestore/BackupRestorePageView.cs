/*
 * A wizard page view for backup and restore: a dialog header with a help button sits above a
 * content panel, and a footer holds a row of four dialog buttons whose visibility is set through
 * properties. Binding a view model makes the header caption follow the model's displayed step,
 * runs the model's help command from the help button, and points the error manager at the model.
 * Unbinding undoes all three.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.UserControls;
using Garvanex.Views.Wizards;
using Garvanex.Wizards.Properties;

namespace Garvanex.Wizards.BackupRestore
{
	public class BackupRestorePageView : GarvanexXtraView
	{
		protected readonly DxPropertyErrorManager _errorManager;
		private string _caption;

		public BackupRestorePageView()
		{
			InitializeComponent();

			ViewModelType = typeof( WizardViewModelBase );

			_errorManager = new DxPropertyErrorManager( this );
		}

		public BackupRestoreViewModel BackupRestoreViewModel
		{
			get { return (BackupRestoreViewModel)ViewModel; }
		}

		protected override void UnbindViewModel()
		{
			_errorManager.DataSource = null;
			ControlBindings.Clear();

			// The step binding may have left a numbered caption in the header, so the plain stored
			// caption is put back.
			_header.Text = _caption;
		}

		protected override void BindViewModel()
		{
			_errorManager.DataSource = this.BackupRestoreViewModel;

			// The action runs each time DisplayStep changes, so the header is rebuilt from the
			// current step every time.
			ControlBindings.AddActionBinding( this, this.BackupRestoreViewModel, x => x.DisplayStep, ( view, model ) =>
			{
				_header.Text = GetIndexedCaption( model, _caption );
			} );

			ControlBindings.AddCommandBinding( _help, this.BackupRestoreViewModel, x => x.HelpCommand );
		}

		private string GetIndexedCaption( BackupRestoreViewModel model, string caption )
		{
			// The step number counts distinct IndexGroup values among indexed steps up to and
			// including the current one. With groups A, A, B, C and CurrentStepIndex 2, the groups
			// are A, A, B, so the number is 2. A null or unindexed current step gives 0.
			int currentStep = model.CurrentStep?.IsIndexed == true ? model.Steps.Take( model.CurrentStepIndex + 1 ).Where( x => x.IsIndexed ).Select( x => x.IndexGroup ).Distinct().Count() : 0;

			if ( currentStep == 0 )
				return caption.ToUi();

			// Total counts distinct groups over all steps, so the A, A, B, C example gives 3 and
			// the format receives 2, 3 and the caption.
			int totalSteps = model.Steps.Where( x => x.IsIndexed ).Select( x => x.IndexGroup ).Distinct().Count();

			return string.Format( Resources.WizardPageView_GetIndexedCaption_Format, currentStep, totalSteps, caption.ToUi() );
		}

		[Category( "Appearance" )]
		[Localizable( true )]
		public string HeaderCaption
		{
			get { return _caption; }
			// Writes the header directly, even while bound. The next DisplayStep change replaces
			// it with the numbered form.
			set { _header.Text = _caption = value; }
		}

		[Category( "Behavior" )]
		public bool IsNextVisible 
		{
			get { return _next.Visible; }
			set { _next.Visible = value; }
		}

		[Category( "Behavior" )]
		public bool IsPreviousVisible
		{
			get { return _previous.Visible; }
			set { _previous.Visible = value; }
		}

		[Category( "Behavior" )]
		public bool IsCancelVisible
		{
			get { return _cancel.Visible; }
			set { _cancel.Visible = value; }
		}

		[Category( "Behavior" )]
		public bool IsExitVisible
		{
			get { return _exit.Visible; }
			set { _exit.Visible = value; }
		}


		#region Designer Code

		protected GarvanexViewHeaderControl _header;
		protected GarvanexViewFooterControl _footer;
		protected internal Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _bottomTableLayout;
		protected GarvanexSimpleButton _next;
		protected GarvanexSimpleButton _cancel;
		protected GarvanexPanel _panel;
		protected GarvanexSimpleButton _previous;
		protected GarvanexSimpleButton _exit;
		private Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel _headerCommandFlow;
		private GarvanexHeaderIconButton _help;
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( BackupRestorePageView ) );
			this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
			this._bottomTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
			this._next = new Garvanex.Controls.Controls.GarvanexSimpleButton();
			this._cancel = new Garvanex.Controls.Controls.GarvanexSimpleButton();
			this._previous = new Garvanex.Controls.Controls.GarvanexSimpleButton();
			this._exit = new Garvanex.Controls.Controls.GarvanexSimpleButton();
			this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
			this._headerCommandFlow = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
			this._help = new Garvanex.Controls.Controls.GarvanexHeaderIconButton();
			this._panel = new Garvanex.Controls.Controls.GarvanexPanel();
			this._footer.Panel.SuspendLayout();
			this._footer.SuspendLayout();
			this._bottomTableLayout.SuspendLayout();
			this._header.ControlPanel.SuspendLayout();
			this._headerCommandFlow.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this._panel ) ).BeginInit();
			this.SuspendLayout();
			// 
			// _footer
			// 
			resources.ApplyResources( this._footer, "_footer" );
			this._footer.Name = "_footer";
			// 
			// _footer.Panel
			// 
			resources.ApplyResources( this._footer.Panel, "_footer.Panel" );
			this._footer.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
			this._footer.Panel.Controls.Add( this._bottomTableLayout );
			this._footer.Panel.Name = "Panel";
			// 
			// _bottomTableLayout
			// 
			resources.ApplyResources( this._bottomTableLayout, "_bottomTableLayout" );
			this._bottomTableLayout.BackColor = System.Drawing.Color.Transparent;
			this._bottomTableLayout.Controls.Add( this._next, 2, 0 );
			this._bottomTableLayout.Controls.Add( this._cancel, 3, 0 );
			this._bottomTableLayout.Controls.Add( this._previous, 1, 0 );
			this._bottomTableLayout.Controls.Add( this._exit, 4, 0 );
			this._bottomTableLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LayoutPanel;
			this._bottomTableLayout.Name = "_bottomTableLayout";
			// 
			// _next
			// 
			resources.ApplyResources( this._next, "_next" );
			this._next.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.SimpleButton;
			this._next.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DialogButton;
			this._next.Name = "_next";
			this._next.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
			// 
			// _cancel
			// 
			resources.ApplyResources( this._cancel, "_cancel" );
			this._cancel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.SimpleButton;
			this._cancel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DialogButton;
			this._cancel.Name = "_cancel";
			this._cancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
			// 
			// _previous
			// 
			resources.ApplyResources( this._previous, "_previous" );
			this._previous.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.SimpleButton;
			this._previous.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DialogButton;
			this._previous.Name = "_previous";
			this._previous.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
			// 
			// _exit
			// 
			resources.ApplyResources( this._exit, "_exit" );
			this._exit.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.SimpleButton;
			this._exit.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DialogButton;
			this._exit.Name = "_exit";
			this._exit.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
			// 
			// _header
			// 
			resources.ApplyResources( this._header, "_header" );
			// 
			// _header.Panel
			// 
			resources.ApplyResources( this._header.ControlPanel, "_header.Panel" );
			this._header.ControlPanel.Controls.Add( this._headerCommandFlow );
			this._header.ControlPanel.Name = "Panel";
			this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.DialogHeader;
			this._header.IsFormHeader = true;
			this._header.Name = "_header";
			this._header.TabStop = false;
			// 
			// _headerCommandFlow
			// 
			resources.ApplyResources( this._headerCommandFlow, "_headerCommandFlow" );
			this._headerCommandFlow.Controls.Add( this._help );
			this._headerCommandFlow.Name = "_headerCommandFlow";
			// 
			// _help
			// 
			this._help.Appearance.DisabledImage = ( (System.Drawing.Image)( resources.GetObject( "_help.Appearance.DisabledImage" ) ) );
			this._help.Appearance.HoverImage = ( (System.Drawing.Image)( resources.GetObject( "_help.Appearance.HoverImage" ) ) );
			this._help.Appearance.Image = ( (System.Drawing.Image)( resources.GetObject( "_help.Appearance.Image" ) ) );
			this._help.Appearance.PressedImage = ( (System.Drawing.Image)( resources.GetObject( "_help.Appearance.PressedImage" ) ) );
			this._help.DialogResult = System.Windows.Forms.DialogResult.None;
			this._help.Image = global::Garvanex.Wizards.Images.icon_16_question;
			this._help.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
			this._help.Inflate = 0;
			this._help.IsRounded = false;
			resources.ApplyResources( this._help, "_help" );
			this._help.Name = "_help";
			// 
			// _panel
			// 
			resources.ApplyResources( this._panel, "_panel" );
			this._panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._panel.ContentImage = global::Garvanex.Wizards.Images.bg_275_setup;
			this._panel.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
			this._panel.ContentImageOffset = new System.Drawing.Point( 20, 20 );
			this._panel.Name = "_panel";
			// 
			// WizardPageView
			// 
			this.Controls.Add( this._panel );
			this.Controls.Add( this._footer );
			this.Controls.Add( this._header );
			resources.ApplyResources( this, "$this" );
			this.Name = "WizardPageView";
			this._footer.Panel.ResumeLayout( false );
			this._footer.Panel.PerformLayout();
			this._footer.ResumeLayout( false );
			this._footer.PerformLayout();
			this._bottomTableLayout.ResumeLayout( false );
			this._bottomTableLayout.PerformLayout();
			this._header.ControlPanel.ResumeLayout( false );
			this._header.ControlPanel.PerformLayout();
			this._headerCommandFlow.ResumeLayout( false );
			this._headerCommandFlow.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this._panel ) ).EndInit();
			this.ResumeLayout( false );
			this.PerformLayout();

		}

		#endregion
	}
}

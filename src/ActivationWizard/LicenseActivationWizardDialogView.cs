/*
 * Hosts the license activation wizard and swaps in one step view at a time. The view model's
 * StepKind enum value carries a ViewAttribute, and GetView creates a control of the type named
 * there. DisplayView gives that control the same view model, docks it, then removes and disposes
 * the previous step. Binding subscribes to PropertyChanged so each StepKind change replaces the
 * step. Unbinding clears the current view.
 */
using Garvanex.Controls.Controls;
using Garvanex.Controls.Extensions;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Extensions;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Garvanex.Wizards.ActivationWizard
{
    public class LicenseActivationWizardDialogView : GarvanexXtraView, IDialogView, IInitializeView
    {
        #region  properties 

        /// <summary>
        /// Casts the base ViewModel, so a view model of any other type fails here with an
        /// InvalidCastException.
        /// </summary>
        public LicenseActivationWizardViewModel LicenseActivationWizardViewModel
        {
            get { return (LicenseActivationWizardViewModel)ViewModel; }
        }

        IDialogViewModel IDialogView.DialogViewModel
        {
            get { return (IDialogViewModel)ViewModel; }
        }

        #endregion

        #region  fields 

        private Size _initialSize;
        private ActivationWizardStepView _view;
        private IContainer components;

        #endregion

        #region  constructor 

        public LicenseActivationWizardDialogView()
        {
            InitializeComponent();
        }

        #endregion

        
        #region  IDialogView and IInitializeView 

        public IButtonControl AcceptButton
        {
            // Always return null value here, because Dialog buttons are processed within ViewModel's steps.
            get { return null; }
        }

        public IButtonControl CancelButton
        {
            // Always return null value here, because Dialog buttons are processed within ViewModel's steps.
            get { return null; }
        }

        #endregion
        #region  IInitializeView 

        /// <summary>
        /// The dialog size is copied from a freshly created RequestFreeFulllHdEditView, not from
        /// proposedSize or maximumSize.
        /// </summary>
        void IInitializeView.InitializeView(Size proposedSize, Size maximumSize)
        {
            var view = new RequestFreeFulllHdEditView();
            _initialSize = view.Size;
            Size = _initialSize;
        }

        Size IInitializeView.InitialSize
        {
            get { return _initialSize; }
        }


        #endregion

        #region  methods 

        /// <summary>
        /// Subscribes before showing the first step, so a later StepKind change is not missed.
        /// </summary>
        protected override void BindViewModel()
        {
            LicenseActivationWizardViewModel.PropertyChanged += WizardDialogViewModel_PropertyChanged;
            DisplayView(GetView(LicenseActivationWizardViewModel.StepKind));
        }

        /// <summary>
        /// Detaches the handler before clearing the view, so no new step can be created while the
        /// dialog is torn down.
        /// </summary>
        protected override void UnbindViewModel()
        {
            ControlBindings.Clear();
            LicenseActivationWizardViewModel.PropertyChanged -= WizardDialogViewModel_PropertyChanged;
            DisplayView(null); // To ensure that control is disposed from memory.
        }

        /// <summary>
        /// Matches on the literal property name, so only StepKind changes replace the displayed
        /// step.
        /// </summary>
        private void WizardDialogViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "StepKind")
            {
                DisplayView(GetView(LicenseActivationWizardViewModel.StepKind));
            }
        }

        /// <summary>
        /// The new view is added and docked before the old one is removed. The old control is
        /// disposed by the using block once it leaves Controls. Passing null just removes and
        /// disposes the current step.
        /// </summary>
        private void DisplayView(ActivationWizardStepView view)
        {
            if (view != null)
            {
                view.ViewModel = LicenseActivationWizardViewModel;
                Controls.Add(view);
                view.Dock = DockStyle.Fill;
            }

            if (_view != null)
            {
                using (_view)
                { // To ensure that old control is disposed from memory.
                    Controls.Remove(_view);
                }
            }
            _view = view;
        }

        /// <summary>
        /// Two cases throw: an enum value with no ViewAttribute, and an attribute whose type does
        /// not derive from ActivationWizardStepView. The view type needs a public parameterless
        /// constructor for Activator.CreateInstance.
        /// </summary>
        private ActivationWizardStepView GetView(ActivationWizardStepViewKind stepViewKind)
        {
            var viewAttribute = stepViewKind.GetEnumAttributes<ViewAttribute>()?.FirstOrDefault();
            if (viewAttribute == null)
            {
                throw new Exception("Unsupported ViewModel");
            }

            if (!typeof(ActivationWizardStepView).IsAssignableFrom(viewAttribute.ViewType))
            {
                throw new Exception("Unsupported type of control");
            }

            return (ActivationWizardStepView)Activator.CreateInstance(viewAttribute.ViewType);
        }

        #endregion


        #region  Dispose and InitializeComponent 

        /// <summary>
        /// Frees the designer container only when disposing explicitly, then calls the base
        /// dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseActivationWizardDialogView));
            SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Name = "LicenseActivationWizardDialogView";
            ResumeLayout(false);
        }
        #endregion
    }
}

using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Views.Wizards;

namespace Garvanex.Wizards.BackupRestore
{
    /// <summary>
    /// Экран-контейнер для мастера)
    /// </summary>
    public class BackupRestoreDialogView : WizardDialogView
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// экран - диалоговое окно для мастера
        /// </summary>
        public BackupRestoreDialogView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent here never creates components, so the field stays null and this
            // check is what prevents a NullReferenceException.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // BackupRestoreDialogView
            // 
            Name = "SetupWizardDialogView";
            ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code
    }
}

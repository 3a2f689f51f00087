/*
 * Hosts the wizard dialog's designer-built controls, and its constructor only runs the designer
 * initialization.
 */
namespace Garvanex.Wizards.ServerSetupWizard
{
    using System.Windows.Forms;
    using Garvanex.Controls.Controls;
    using Garvanex.Infrastructure;
    using Garvanex.Infrastructure.Bindings;
    using DevExpress.XtraEditors.Repository;

    public partial class ServerSetupWizardDialogView : GarvanexXtraView, IDialogView, IInitializeView
    {
        #region Construction
        public ServerSetupWizardDialogView()
        {
            InitializeComponent();
        }
        #endregion
    }
}

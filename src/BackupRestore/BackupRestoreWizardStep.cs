/*
 * Wizard step whose ViewKind is the enum value passed to its constructor.
 */
#region using

using Garvanex.Views.Wizards;
using System;
#endregion

namespace Garvanex.Wizards.BackupRestore
{
  public class BackupRestoreWizardStep : WizardStep
  {
    #region CONSTRUCTOR
    public BackupRestoreWizardStep(Enum kind)
    {
      ViewKind = kind;
    }
    #endregion
  }
}

/*
 * Server setup wizard steps; unlike the other step enums, these carry no View attributes.
 */
namespace Garvanex.Wizards.ServerSetupWizard
{
    public enum ServerSetupWizardStepViewKind
    {
        ServerSetup,
        ServerSetupCompleting,
        ServerSetupCompleted,
        ServerSetupFailed
    }

}

/*
 * Names the seven activation operations, online and offline variants included, each with a fixed
 * numeric value.
 */
namespace Garvanex.Wizards.ActivationWizard
{
    public enum ActivationType
    {
        ActivateOnline = 0,
        ActivateOffline = 1,
        RequestTrial = 2,
        UpgradeOnline = 3,
        UpgradeOffline = 4,
        Deactivate = 5,
        Remove = 6,
    }
}

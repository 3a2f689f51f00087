// Stands in for the activation protocol contracts: the kinds of request sent to the activation server.
namespace activation
{
    public enum RequestType
    {
        Activate = 0,
        Deactivate = 1,
        ActivateTrialLicense = 2,
        ActivateFreeFullHDLicense = 3
    }
}

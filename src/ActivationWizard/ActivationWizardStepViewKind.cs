/*
 * Ties each activation wizard step to a view type through the View attribute, one member per
 * screen. Members carry explicit values 0 to 20, so reordering the declarations does not change
 * any member's number.
 */
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Wizards.ActivationWizard
{
    public enum ActivationWizardStepViewKind
    {
        [View(typeof (StartActivationView))]
        StartActivation = 0,
        [View(typeof (ActivateOnlineEditView))]
        ActivateOnlineEdit = 1,
        [View(typeof (ActivateOnlineActivatingView))]
        ActivateOnlineActivating = 2,
        [View(typeof (ActivateOnlineFailedView))]
        ActivateOnlineFailed = 3,
        [View(typeof (ActivateOfflineEditView))]
        ActivateOfflineEdit = 4,
        [View(typeof (ActivateOfflineActivatingView))]
        ActivateOfflineActivating = 5,
        [View(typeof (ActivateOfflineFailedView))]
        ActivateOfflineFailed = 6,
        /// <summary>
        /// The free full HD request steps form an edit, activating and failed set, like the online
        /// and offline activation steps.
        /// </summary>
        [View(typeof (RequestFreeFulllHdEditView))]
        RequestFreeFullHdEdit = 7,
        [View(typeof (RequestFreeFulllHdActivating))]
        RequestFreeFullHdActivating = 8,
        [View(typeof (RequestFreeFulllHdFailedView))]
        RequestFreeFullHdFailed = 9,
        [View(typeof (LicenseActivatedView))]
        LicenseActivated = 10,
        /// <summary>
        /// The Deactivate members point at the RemoveOnline view types, so member names and view
        /// type names differ from here through DeactivateOnlineDeactivated.
        /// </summary>
        [View(typeof (RemoveOnlineView))]
        DeactivateOnline = 11,
        [View(typeof (RemoveOnlineRemovingView))]
        DeactivateOnlineDeactivating = 12,
        [View(typeof (RemoveOnlineFailedView))]
        DeactivateOnlineFailed = 13,
        [View(typeof (RemoveOnlineRemovedView))]
        DeactivateOnlineDeactivated = 14,
        [View(typeof (RemoveOfflineView))]
        RemoveOffline = 15,
        [View(typeof (RemoveOfflineRemovingView))]
        RemoveOfflineRemoving = 16,
        [View(typeof (RemoveOfflineFailedView))]
        RemoveOfflineFailed = 17,
        [View(typeof (RemoveOfflineRemovedView))]
        RemoveOfflineRemoved = 18,
        [View(typeof (ManageLicenseView))]
        ManageLicense = 19,
        [View(typeof (UpgradeOnlineView))]
        UpgradeOnline = 20,
    }
}

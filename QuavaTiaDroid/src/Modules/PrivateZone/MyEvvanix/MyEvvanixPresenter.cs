using System.Linq;
using Common.functions;
using Data.models.Response.Notification;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix
{
    /// <summary>
    /// Profile menu presenter: forwards the menu taps, keeps the notification badges in step with
    /// the stored notifications and signs the user out.
    /// </summary>
    public class MyEvvanixPresenter : BasePresenter
    {
        private const string COMPLETED = "completed";

        private IMyEvvanixView view;

        public MyEvvanixPresenter(IMyEvvanixView view)
        {
            this.view = view;
        }

        /// <summary>
        /// A notification is unread unless its state is "completed" in any case, as on the
        /// summary. Both the tab badge and the menu badge follow it.
        /// </summary>
        public void ValidateNotificationUnread()
        {
            bool hasUnread = DataManager.RealmInstance.All<ListNotifications>()
                                        .ToList()
                                        .Any(x => !string.Equals(x.Estado, COMPLETED, System.StringComparison.OrdinalIgnoreCase));
            if (hasUnread)
            {
                view?.ShowNotificationBadge();
                view?.ShowNotificationBadgeMenu();
            }
            else
            {
                view?.HideNotificationBadge();
                view?.HideNotificationBadgeMenu();
            }
        }

        public void OnClickedNotifications() => view?.NavigateToNotifications();

        public void OnClickedCreditCardSpace() => view?.NavigateToCreditCardSpace();

        public void OnClickedCasesStatus() => view?.NavigateToCasesStatus();

        public void OnClickedProducts() => view?.NavigateToProducts();

        public void OnClickedConnect() => view?.NavigateToConnect();

        public void OnClickedVirtualInvoice() => view?.NavigateToVirtualInvoice();

        public void OnClickedChangePassword() => view?.NavigateToChangePassword();

        public void OnClickedChangeUsername() => view?.NavigateToChangeUsername();

        public void OnClickedAddDocument() => view?.NavigateToAddDocument();

        public void OnClickedEditPersonalData() => view?.NavigateToEditPersonalData();

        public void OnClickedBackButton() => view?.DoBack();

        /// <summary>
        /// Removes the session and everything stored for the user, then lets the view leave the
        /// private zone.
        /// </summary>
        public void OnClickedCloseSession()
        {
            ValidationUtility.CloseSession();
            view?.CloseSession();
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}

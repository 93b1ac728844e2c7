/*
 * Declares the credit card detail screen. ShowInfo takes a list of ListDetailCreditCard entries,
 * ShowNoInfo shows the empty state, and GoBack leaves.
 */
using System.Collections.Generic;
using Data.models.Response.CreditCard;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CreditCardSpace.DetailCreditCardSpace
{
    public interface IDetailCreditCardSpaceView
    {
        void ShowInfo(List<ListDetailCreditCard> getDetailCreditCard);
        void ShowNoInfo();
        void GoBack();
    }
}

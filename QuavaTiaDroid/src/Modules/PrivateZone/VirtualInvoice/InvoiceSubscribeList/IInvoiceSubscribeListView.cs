/*
 * Declares the invoice subscription list. Supplies arrive as List<ListaSuministro> through
 * StartRecyclerView or SuppliesList. GetFilter reads the filter text and UpdateList refreshes. The
 * empty result message and the list each have show/hide pairs, plus loading and a no-connection
 * message.
 */
using System.Collections.Generic;
using Data.models.Home;
namespace QuavaTia.Droid.Modules.PrivateZone.VirtualInvoice.InvoiceSubscribeList
{
    public interface IInvoiceSubscribeListView
    {
        void ShowLoadingDialog();
        void HideLoadingDialog();

        void ShowVirtualInvoiceSuscribeActivity();

        void ShowMessageWitoutConnection();

        void StartRecyclerView(List<ListaSuministro> listSupply);

        void ShowEmptyResultMessage();

        void HideEmptyResultMessage();

        string GetFilter();

        void UpdateList();

        void ShowSuppliesList();

        void HideSuppliesList();

        void SuppliesList(List<ListaSuministro> suppliesList);
    }
}

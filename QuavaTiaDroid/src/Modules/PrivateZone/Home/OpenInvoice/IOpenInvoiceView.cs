/*
 * Declares an open-invoice screen: a recycler of GetDebtsByServiceList items whose current
 * selection can be read back, payment creation that yields a Barcode, success and main-item
 * toggles, and no-debt, previous-debt and error states. Invoice documents are presented and shared
 * by file name, and BillingOnline is awaited with a PDF key.
 */
using System.Threading.Tasks;
using Data.models.Response.Debt.Retrieve;
using Data.models.Response.Payment_method.Create;

using System.Collections.Generic;

namespace QuavaTia.Droid.Modules.PrivateZone.Home.OpenInvoice
{
    public interface IOpenInvoiceView
    {
        void ShowLoading();

        void HideLoading();

        void setupRecycler(List<GetDebtsByServiceList> list);

        List<GetDebtsByServiceList> GetCurrentSelectedItems();

        void CreatePaymentInvoice();

        void ShowSuccess();

        void HideSuccess();

        void ShowMainItems();

        void HideMainItems();

        void SetupPaymentCreationResult(Barcode barcode);

        void ShowNoDebt();

        void ShowPreviousDebt();

        void ShowCantProcessError();

        void ShowGoToWebsiteError();

        void NavigateBack();

        void PresentInvoiceDocument(string filename);

        void ShareInvoiceAsync(string filename);

        Task BillingOnline(string idKeyPDF);
    }
}

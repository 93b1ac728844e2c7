/*
 * Fills the approved-agreement screen from the first stored principal supply and the agreement
 * number given at construction, and asks the agreement business facade for that agreement's
 * document. LoadData only writes view text. RequestDocument shows loading around the service call
 * and lets the SSL exception manager see the response before the result is judged. OnDestroy drops
 * the view, after which every view call is skipped.
 */
using System.Linq;
using System.Threading.Tasks;
using Bussiness.Base;
using Bussiness.Facade;
using Common.functions;
using Data.models.Home;
using Data.services.Result;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements.ApprovedAgreement
{
    /// <summary>
    /// Approved agreement: shows its number for the principal supply and asks the agreement
    /// service for its document.
    /// </summary>
    public class ApprovedAgreementPresenter : BasePresenter
    {
        private IApprovedAgreementActivityView view;
        private readonly string agreementNumber;

        public ApprovedAgreementPresenter(IApprovedAgreementActivityView view, string agreementNumber)
        {
            this.view = view;
            this.agreementNumber = agreementNumber;
        }

        public void LoadData()
        {
            view?.SetTitle();
            // The principal supply is the first SupplyPrincipal record in the Realm store. With
            // none, the address and supply lines are skipped, but the agreement number is still
            // shown.
            SupplyPrincipal supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            if (supply != null)
            {
                // Dots are removed, then the result is trimmed, joined with the municipality code,
                // lowered and title-cased. For example, "CL. 10 # 5" and "11001" give "Cl 10 # 5,
                // 11001".
                view?.SetAddress(System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(string.Concat((supply.Direccion ?? string.Empty).Replace(".", "").Trim(), ", ", supply.CodigoMunicipio).ToLower()));
                // The supply is shown as its code, a hyphen, then the check digit that
                // ValidationUtility.AddCheckDigitCol returns for that code.
                view?.SetFormatTextInView(view.SetSupply(), view.GetResourceClientNumber(), supply.CodigoSuministro + "-" + ValidationUtility.AddCheckDigitCol(supply.CodigoSuministro));
            }
            view?.SetFormatTextInView(view.SetProcessText(), view.GetResourceAgreementNumber(), agreementNumber);
        }

        /// <summary>
        /// Asks the agreement service for the document, which it sends to the account; true when
        /// the request was accepted.
        /// </summary>
        public async Task<bool> RequestDocument()
        {
            SupplyPrincipal supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            view?.ShowLoading();
            // With no stored supply, a null supply code is sent.
            ServiceResponse response = await BusinessBase<AgreementBusinessFacade>.Instance.GetAgreementDocument(supply?.CodigoSuministro, agreementNumber);
            bool handled = await SSLExceptionManagerCore.RetrieveResponse(response);
            view?.HideLoading();
            // A response the SSL manager handled counts as not accepted, even if Success is true.
            return !handled && response.Success;
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}

/*
 * Reads the session and the principal supply from the local store and requests the card with the
 * document number, document type and supply code. The result goes to ShowInfo or ShowNoInfo, and
 * the host activity's loader is shown and hidden around the request. Missing local data, a failed
 * call, an unexpected body and an empty list all end in ShowNoInfo. Only a response for which
 * RetrieveResponse returns true ends without a result call.
 */
using System.Linq;
using Bussiness.Base;
using Bussiness.Facade;
using Common.functions;
using Data.models.Home;
using Data.models.Response.CreditCard;
using Data.models.Session;
using Data.services.Result;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CreditCardSpace.DetailCreditCardSpace
{
    /// <summary>
    /// Asks for the credit card of the principal supply with the user's identity document. The
    /// host shows the loader meanwhile.
    /// </summary>
    public class DetailCreditCardSpacePresenter : BasePresenter
    {
        private IDetailCreditCardSpaceView view;
        private ICreditCardSpaceView hostView;

        public DetailCreditCardSpacePresenter(IDetailCreditCardSpaceView view, ICreditCardSpaceView hostView)
        {
            this.view = view;
            this.hostView = hostView;
        }

        public async void GetDetailCreditCard()
        {
            UserSession session = DataManager.RealmInstance.All<UserSession>().FirstOrDefault();
            SupplyPrincipal supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            // Without user data or a supply no request is made, and the loader never appears.
            if (session?.userData == null || supply == null)
            {
                view?.ShowNoInfo();
                return;
            }

            hostView?.ShowLoading();
            ServiceResponse response = await BusinessBase<CreditCardBusinessFacade>.Instance.GetDetailCrediCard(session.userData.NumeroDocumentoIdentidad, session.userData.TipoDocumentoIdentidad, supply.CodigoSuministro);
            // When RetrieveResponse returns true, only the loader is hidden and neither result
            // method runs.
            if (await SSLExceptionManagerCore.RetrieveResponse(response))
            {
                hostView?.HideLoading();
                return;
            }
            hostView?.HideLoading();

            // A failed call, a body of another type, or a missing Body or Tarjeta all give null
            // cards here. Null then falls through to ShowNoInfo.
            var cards = response.Success ? (response.ResponseBody as DetailCreditCardResponse)?.Body?.Tarjeta : null;
            if (cards != null && cards.Count > 0)
            {
                view?.ShowInfo(cards);
            }
            else
            {
                view?.ShowNoInfo();
            }
        }

        public void OnClickedBackButton()
        {
            view?.GoBack();
        }

        public override void OnDestroy()
        {
            // Both references are cleared because a pending request can finish after the fragment
            // and the activity are gone.
            view = null;
            hostView = null;
        }
    }
}

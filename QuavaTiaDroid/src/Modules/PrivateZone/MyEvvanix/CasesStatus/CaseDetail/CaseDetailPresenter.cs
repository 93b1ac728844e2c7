/*
 * Presenter for the case detail screen: SetItem turns the JSON extra into the case model, and
 * OnViewCreated sends every field to the view. The view is held through a weak reference, so once
 * the activity is collected or OnDestroy runs, every view call silently does nothing. SetItem must
 * run before OnViewCreated.
 */
using Data.models.Response.Case.Retrieve;
using QuavaTia.Droid.Modules.Core;
using Newtonsoft.Json;
using System;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.CasesStatus.CaseDetail
{
    public class CaseDetailPresenter : BasePresenter
    {
        /// <summary>
        /// Resolves to null after OnDestroy clears weakView or after the target is collected, which
        /// is why every call below uses ?. instead of a direct call.
        /// </summary>
        private ICaseDetailActivityView View => weakView != null && weakView.TryGetTarget(out ICaseDetailActivityView target) ? target : null;
        private WeakReference<ICaseDetailActivityView> weakView;
        private CaseRetrieveListaSolicitud item;

        public CaseDetailPresenter(ICaseDetailActivityView detailView)
        {
            weakView = new WeakReference<ICaseDetailActivityView>(detailView);
        }

        public override void OnDestroy()
        {
            weakView = null;
        }

        public void SetItem(string serializedItem)
        {
            item = JsonConvert.DeserializeObject<CaseRetrieveListaSolicitud>(serializedItem);
        }

        public void OnViewCreated()
        {
            // The reads of item below need SetItem to have run first; when View is null the
            // arguments are not evaluated at all.
            View?.SetTitle();
            View?.SetAddress(item.Direccion);
            View?.SetAdmissionDate(item.FechaApertura);
            View?.SetCanal(item.Origen);
            View?.SetCaseNumber(item.NumeroProtocolo);
            View?.SetClientNumber(item.NumeroSuministro);
            View?.SetDescription(item.Notas);
            View?.SetReason(item.Detalle);
            View?.SetReference(item.Referencia);
            View?.SetStatus(item.Estado);
        }

        public void OnBackButtonClicked()
        {
            View?.GoBack();
        }
    }
}

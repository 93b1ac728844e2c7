/*
 * Drives the meter-reading screen. It tells the view to open the carousel, fills the supply bar
 * from the first stored supply record, and forwards toolbar back clicks to the view. It drops the
 * view on destroy, so any later call does nothing.
 */
using Common.functions;

using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Resume.SmartMeter;

using System;
using System.Globalization;
using System.Linq;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading
{
   public class MeterReadingPresenter : BasePresenter
    {
        private WeakReference<IMeterReadingView> weakView;

        IMeterReadingView view;

        public MeterReadingPresenter(IMeterReadingView meterReadingView)
        {
            view = meterReadingView;

        }

        internal void StartMeterCarouselView()
        {
            view?.ShowMeterCarouselView();
        }

        internal void LoadSupplyBar()
        {
            // Only the first SupplyPrincipal in the Realm store is used. If none is stored, the
            // supply bar keeps its layout text.
            var supplyPrincipal = DataManager.RealmInstance.All<Data.models.Home.SupplyPrincipal>().FirstOrDefault();

            if(supplyPrincipal != null)
            {
                // Dots are removed before the municipality code is appended, then the whole string
                // is lower-cased and title-cased. For example, "CL. MAYOR 5" with code "001"
                // becomes "Cl Mayor 5, 001".
                var address = $"{supplyPrincipal.Direccion.Replace(".", "").Trim()}, {supplyPrincipal.CodigoMunicipio}";
                var addressSubString = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(address.ToLower());
                var supplyNumber = supplyPrincipal.CodigoSuministro;
                view?.ShowSupplyBar(addressSubString, supplyNumber);
            }
            
        }

        internal void OnBackButtonClicked()
        {
            view?.GoBack();
        }

        public override void OnDestroy()
        {
            // Later calls go through view?. and so do nothing.
            view = null;
        }
    }
}

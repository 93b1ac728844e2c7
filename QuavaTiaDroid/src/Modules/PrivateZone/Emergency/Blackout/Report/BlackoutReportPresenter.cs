using QuavaTia.Droid.Modules.PublicZone.Emergency.Blackout.PublicReport;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.Blackout.Report
{
    /// <summary>
    /// The public report's checks and request, filed with the session's user and the chosen
    /// supply.
    /// </summary>
    public class BlackoutReportPresenter : PublicReportPresenter
    {
        private IBlackoutReportView view;

        public BlackoutReportPresenter(BlackoutReportActivity activity) : base(activity)
        {
            view = activity;
        }

        public void LoadSupply()
        {
            var supply = view?.GetsupplyPrincipal();
            view?.ShowSupplyBar(supply.Direccion, supply.CodigoSuministro);
        }

        public override void OnClickedBackButton()
        {
            view?.NavigateToEmergency();
        }

        /// <summary>
        /// The facade prefixes a seven-digit second phone, so a missing one goes as empty.
        /// </summary>
        public override void OnReporttButtonClicked()
        {
            var user = view?.GetsUserSession();
            var supply = view?.GetsupplyPrincipal();
            Report(user.Nombre, user.ApellidoPaterno, user.TelefonoPrincipal, user.TelefonoSecundario ?? string.Empty, supply.Direccion,
                   user.Email, supply.CodigoSuministro, user.NumeroDocumentoIdentidad);
        }

        public override void OnDestroy()
        {
            view = null;
            base.OnDestroy();
        }
    }
}

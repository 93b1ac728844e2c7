using QuavaTia.Droid.Modules.PublicZone.Emergency.Blackout.Summary;

namespace QuavaTia.Droid.Modules.PrivateZone.Emergency.Blackout.Summary
{
    /// <summary>
    /// The public summary's outcome, with the reported supply's bar and the way back to the
    /// private home.
    /// </summary>
    public class BlackoutSummaryPresenter : PublicSummaryPresenter
    {
        private IBlackoutSummaryView view;

        public BlackoutSummaryPresenter(BlackoutSummaryActivity activity) : base(activity)
        {
            view = activity;
        }

        public void LoadSupply()
        {
            var supply = view?.GetsupplyPrincipal();
            view?.ShowSupplyBar(supply.Direccion, supply.CodigoSuministro);
        }

        internal override void OnClickedResumeButton()
        {
            view?.NavigateToResume();
        }

        public override void OnDestroy()
        {
            view = null;
            base.OnDestroy();
        }
    }
}

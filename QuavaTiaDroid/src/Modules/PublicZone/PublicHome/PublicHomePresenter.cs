/*
 * Presenter for the public home screen that turns button clicks into navigation calls on its
 * IPublicHomeView. The people and business buttons only toggle a flag. That flag later decides
 * which register screen OnClickedRegisterButton opens.
 */
using System;
using QuavaTia.Droid.Modules.Constants;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PublicZone.PublicHome
{
    public class PublicHomePresenter : BasePresenter
    {
        private IPublicHomeView view;
        /// <summary>
        /// Starts false, so the people register path is chosen until OnClickedbusinessButton runs.
        /// </summary>
        private Boolean isB2BSelected = false;
        public PublicHomePresenter(IPublicHomeView homePublicView)
        {
            this.view = homePublicView;
        }

        public void OnClickedLoginButton()
        {
            view.NavigateToLogin();
        }

        public void OnClickedBusinessRegisterButton()
        {
            view.NavigateToBusinessRegister();
        }

        /// <summary>
        /// Example: business clicked and then register gives NavigateToRegister; people clicked, or
        /// no choice made, gives NavigateToPeopleRegister.
        /// </summary>
        public void OnClickedRegisterButton()
        {
            if (!isB2BSelected)
            {
                view.NavigateToPeopleRegister();
            }else
            {
                view.NavigateToRegister();
            }
             
        }



        public void OnClickedReportButton()
        {
            view.NavigateToReport();
        }

        public void OnClickedPaymentButton()
        {
            view.NavigateToPayment();
        }

        public void OnClickedpeopleButton()
        {
            isB2BSelected = false;
        }

        public void OnClickedbusinessButton()
        {
            isB2BSelected = true;
        }

        public override void OnDestroy()
        {
            // After this, the click handlers must not be called, because they use view without a
            // null check.
            this.view = null;
         

        }
    }
}

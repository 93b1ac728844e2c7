/*
 * Decides whether the terms screen shows its bottom bar, based on the FROM value passed in by the
 * activity.
 */
using QuavaTia.Droid.Modules.Core;
using System;

namespace QuavaTia.Droid.Modules.PrivateZone.VirtualInvoice.TermsAndConditions
{
    public class TermsAndConditionPresenter : BasePresenter
    {
        private ITermsAndConditionView view;
        //Data extra value
        private const string EXTRA_INVOICE = "INVOICE";
        private const string EXTRA_INVOICE_EDIT = "INVOICE_EDIT";
        public TermsAndConditionPresenter(ITermsAndConditionView view)
        {
            this.view = view;
        }

        public void CheckDataExtraToShowBottomButon(string dataExtra)
        {
            // Only exact, case-sensitive matches act: "INVOICE" shows the bar, "INVOICE_EDIT"
            // hides it, and any other value leaves the layout's own visibility.
            if (dataExtra.Equals(EXTRA_INVOICE))
            {
                view.ShowBottomLinearLayout();
            }
            else if (dataExtra.Equals(EXTRA_INVOICE_EDIT))
            {
                view.HideBottomLinearLayout();
            }
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}

/*
 * Declares the terms screen's show and hide of its bottom layout.
 */
namespace QuavaTia.Droid.Modules.PrivateZone.VirtualInvoice.TermsAndConditions
{
    public interface ITermsAndConditionView
    {
        void ShowBottomLinearLayout();

        void HideBottomLinearLayout();
    }
}

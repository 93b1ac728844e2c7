/*
 * Requires a single member, ShowLoading, from any implementing registration step view.
 */
namespace QuavaTia.Droid.App.Register
{
    public interface IRegistrationFastTwoView
    {
        void ShowLoading();
    }

}

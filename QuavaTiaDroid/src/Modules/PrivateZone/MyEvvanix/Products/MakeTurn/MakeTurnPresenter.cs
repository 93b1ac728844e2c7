/*
 * Handles back and continue taps for the make-turn screen by calling back into its view, and opens
 * the given address in the browser.
 */
using System.Threading.Tasks;
using QuavaTia.Droid.Modules.Core;
using Xamarin.Essentials;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Products.MakeTurn
{
    public class MakeTurnPresenter : BasePresenter
    {
        IMakeTurnActivityView view;
        public MakeTurnPresenter(IMakeTurnActivityView view)
        {
            this.view = view;
        }
        public override void OnDestroy()
        {
            view = null;
        }

        public void OnClickedBackButton()
        {
            view?.DoBack();
        }

        public void OnClickedButtonContinue()
        {
            view?.NavigatePractigiros();
        }

        public async Task LoadingFlexipagos(string value)
        {
            // The external launch mode opens the system browser instead of a browser view inside
            // the app.
            await Browser.OpenAsync(value, new BrowserLaunchOptions
            {
                LaunchMode = BrowserLaunchMode.External
            });
        }
    }
}

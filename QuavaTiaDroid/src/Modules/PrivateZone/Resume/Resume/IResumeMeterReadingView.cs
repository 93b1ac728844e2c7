/*
 * Declares the meter reading entry on resume: loading, internet and invalid data errors, and an
 * out-of-billing message. Navigation carries a GetALTasksResponse and a token id.
 */
using Data.models.Response.SelfReading;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.Resume
{
    public interface IResumeMeterReadingView
    {
        void ShowLoading();

        void HideLoading();

        void ShowInternetError();

        void ShowInvalidData();

        void showOutBillyngMessage(string message);

        void NavigateToMeterReading(GetALTasksResponse taskDtoResponse, string tokenID);
    }
}

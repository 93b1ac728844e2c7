/*
 * Drives the account verification step: the user enters a code, can ask for it to be resent, and
 * finishes by activating the account. OnVerificationCodeChanged enables the finish button for any
 * non-empty code. Both click handlers check connectivity, show a loading dialog, call the user
 * business facade, and send a failed response's status code to an error handler. The presenter
 * holds only the view, which OnDestroy clears so later null-conditional calls do nothing.
 */
using Bussiness.Base;
using Bussiness.Facade;
using Data.services.Result;
using QuavaTia.Droid.App.AdobeAnalytics;
using QuavaTia.Droid.Modules.Core;

namespace QuavaTia.Droid.Modules.PublicZone.UserManagement.Register.RegisterVerification
{
    public class RegisterVerificationPresenter:BasePresenter
    {
        IRegisterVerificationFragmentView view;

        public RegisterVerificationPresenter(IRegisterVerificationFragmentView registerView)
        {
            view = registerView;
        }

        public override void OnDestroy()
        {
            view = null;
        }

        public void OnVerificationCodeChanged()
        {
            if (IsVerificationCodeValid())
            {
                view?.EnableFinishButton();
            }
            else
            {
                view?.DisableFinishButton();
            }
            // Any edit clears the error from a previously rejected code.
            view?.HideCodeError();
        }

        public async void OnResendCodeButtonClicked()
        {
            view?.HideCodeError();
            // The connection error is shown before the loading dialog opens, so this exit needs no
            // dialog cleanup.
            var hasConnection = view.HasConnection();

            if (!hasConnection)
            {
                view?.ShowConnectionError();
                return;
            }
                
            view?.ShowLoadingDialog();
            var result = view?.GetDocumentNumber();
            // Resending goes through RecoverPassword, keyed by the document number read from the
            // view.
            var response = await BusinessBase<UserBusinessFacade>.Instance.RecoverPassword(result, false, true);
            if (!response.Success)
            {
                ValidateCodeResentCode(response.StatusCode);
                view?.HideLoadingDialog();
                return;
            }   
            view?.HideLoadingDialog();
        }

        public async void OnFinishButtonClicked()
        {
            view?.HideCodeError();
            var hasConnection = view.HasConnection();
            if (!hasConnection)
            {
                view?.ShowConnectionError();
                return;
            }
                
            view?.ShowLoadingDialog();
            var result = view?.GetVerificationCode();
            var response = await BusinessBase<UserBusinessFacade>.Instance.ActivateAccount(result, false, true);
            if (!response.Success)
            {
                // Only a failed activation is tracked, as "registration-ko"; the success path
                // sends no event here.
                AdobeHelper.TrackEvent(true, "registration-ko");
                ValidateCodeActivateUser(response.StatusCode);
                view?.HideLoadingDialog();
                return;
            }   
            view?.VerificationSuccess();
            view?.HideLoadingDialog();
        }

        void ValidateCodeActivateUser(int statusCode)
        {
            // -999 shows the default error; every other failing code is treated as a wrong code.
            if (statusCode == -999)
            {
                view?.ShowDefaultError();
                return;
            }
            view?.ShowCodeError();
        }

        void ValidateCodeResentCode(int statusCode)
        {
            if (statusCode == -999)
            {
                view?.ShowDefaultError();
                return;
            }
            // Code 136 and every other code show the same invalid-data message.
            switch (statusCode)
            {
                case 136:
                    //usuario no existe
                    view?.ShowInvalidData();
                    break;
                default:
                    view?.ShowInvalidData();
                    break;
            } 
        }

        bool IsVerificationCodeValid()
        {
            var verificationCode = view?.GetVerificationCode();
            // Only a non-empty code passes; null gives false through the lifted comparison.
            return verificationCode?.Length > 0;
        }
    }

}

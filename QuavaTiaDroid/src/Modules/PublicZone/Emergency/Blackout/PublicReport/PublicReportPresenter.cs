/*
 * Runs a public blackout report form. Each change event from the view re-checks the form and
 * enables or disables the next button. The report click gathers contact data from the view's form
 * model and supply detail, the reason, location and observation, and an optional photo encoded as
 * Base64 PNG text, then sends them to the case facade. The response either opens the blackout
 * summary or picks an error message by status code. OnDestroy clears the view, and most calls
 * reach it through null-conditional access.
 */
using System;
using System.IO;
using Android.Content;
using Android.Graphics;
using Bussiness.Base;
using Bussiness.Facade;
using Data.models.Response.Case.Create;
using Data.services.Result;
using QuavaTia.Droid.Modules.Core;
using static Android.Graphics.Bitmap;

namespace QuavaTia.Droid.Modules.PublicZone.Emergency.Blackout.PublicReport
{
    public class PublicReportPresenter : BasePresenter
    {
        /// <summary>
        /// Set by the constructor and set to null in OnDestroy; calls made with ?. do nothing after
        /// that.
        /// </summary>
        private IPublicReportView view;

        public PublicReportPresenter(IPublicReportView publicReportView)
        {
            view = publicReportView;
        }

        public virtual void OnClickedBackButton()
        {
            view.NavigateToPublicForm();
        }

        /// <summary>
        /// Validation runs first, so the button state is settled before the view updates the reason
        /// value.
        /// </summary>
        public void OnReasonTypeChanged()
        {
            DataHasChange();
            view?.UpdateReasonValue();
        }

        public void OnReasonChanged()
        {
            DataHasChange();
        }

        public void OnLocationChanged()
        {
            DataHasChange();
        }

        /// <summary>
        /// Each change event re-checks the whole form rather than the field that changed. Location
        /// is not part of the check, so a location change only re-runs the other two tests.
        /// </summary>
        private void DataHasChange()
        {
            if(IsRegisterFormValid())
            {
                view?.EnableNextButton();
            }
            else
            {
                view?.DisableNextButton();
            }
        }

        private bool IsRegisterFormValid()
        {
            return IsReasonTypeValid() && IsReasonValid();
        }

        /// <summary>
        /// The reason type counts as chosen only while it differs from the spinner's hint text,
        /// which is the placeholder entry.
        /// </summary>
        private bool IsReasonTypeValid()
        {
            var reasonType = view?.GetReasonType();
            var spinnerHint = view?.GetSpinnerHint();
            return !reasonType.Equals(spinnerHint);
        }

        /// <summary>
        /// Any non-empty observation passes, including one made only of spaces.
        /// </summary>
        private bool IsReasonValid()
        {
            return !string.IsNullOrEmpty(view.GetObservation());
        }

        /// <summary>
        /// Names, phones, email and document come from the public form model, while the address and
        /// supply number come from the supply detail. All are read from the view at click time.
        /// </summary>
        public virtual void OnReporttButtonClicked()
        {
            var form = view?.getPublicFormModel();
            Report(form.FirstName, form.Surname, form.CellphoneNumber, form.SecondNumber, view?.getSupplyDetail().Direccion,
                   form.Email, view?.getSupplyDetail().NumeroSuministro, form.DocumentNumber);
        }

        /// <summary>
        /// Files the report with the contact data and supply given; what happens, where and the
        /// photo come from the view. The private zone's report gives the session's data.
        /// </summary>
        protected async void Report(string FirstName, string Surname, string CellphoneNumber, string SecondNumber, string Direccion,
                                    string Email, string NoSuministro, string NoDocument)
        {
            // FileFormat matches the PNG compression in ValidatePhoto. Geo fields and document
            // type are sent empty, and the service type is the fixed value "8".
            var FileFormat = "image/png";
            var Observation = view?.GetObservation();
            var Reason = view?.GetReason();
            var SubReason = view?.GetSubReason();
            var Location = view?.GetLocation();
            var GeoMagnitude = string.Empty;
            var GeoReference = string.Empty;
            var DocumentType = string.Empty;
            var RequestPublicServiceType = "8";
            Bitmap attachPhoto = view?.GetAttachPhoto();
            // With no photo this is an empty string, and the request is still sent.
            string attachPhotoValid = ValidatePhoto(attachPhoto);
            // Loading starts before the await and is hidden in ValidateResponse once the result
            // has been handled, on both the success and error paths.
            view?.ShowLoading();
            ServiceResponse response = await BusinessBase<CaseBusinessFacade>.Instance.NewRequestEmergencies(FirstName, GeoReference,
                                                                                                             Surname, DocumentType,
                                                                                                             CellphoneNumber, SecondNumber,
                                                                                                             Direccion, Observation,
                                                                                                             Email, Reason, SubReason,
                                                                                                             NoSuministro, GeoMagnitude,
                                                                                                             RequestPublicServiceType, Location,
                                                                                                             NoDocument, FileFormat,
                                                                                                             attachPhotoValid,"");

            ValidateResponse(response, response.StatusCode);
        }

        private void ValidateResponse(ServiceResponse response, int status)
        {
            NewRequestEmergenciesResponse requestCase = response.ResponseBody as NewRequestEmergenciesResponse;
            // Success, or status 2, 3, 4 or 5, counts as valid and opens the summary. For example,
            // status 3 with Success false still navigates, using the body of the response cast to
            // NewRequestEmergenciesResponse.
            bool validResponse = response.Success || status.Equals(2) || status.Equals(3) || status.Equals(5) || status.Equals(4);
            if (validResponse)
            {
                view?.NavigateToBlackoutSummary(response, requestCase.Body);
            }
            else
            {
                ValidateStatusCode(status);
            }
            view?.HideLoading();
        }

        /// <summary>
        /// -999 shows a system error and -1 an internet error. Any other status, such as 0 or 6,
        /// shows invalid data.
        /// </summary>
        private void ValidateStatusCode(int statusCodeError)
        {
            switch (statusCodeError)
            {
                case -999:
                    view?.ShowSystemError();
                    break;
                case -1:
                    view?.ShowInternetError();
                    break;
                default:
                    view?.ShowInvalidData();
                    break;
            }
        }

        internal void LoadPhoto()
        {
            view?.ShowAttachPhotoView();
        }

        /// <summary>
        /// Compresses the bitmap as PNG into a memory stream and returns the stream's bytes as
        /// Base64. PNG is lossless, so Android ignores the quality value of 50.
        /// </summary>
        private string ValidatePhoto(Bitmap attachPhoto)
        {
            string convertedPhoto = string.Empty;
            if (attachPhoto != null)
            {
                MemoryStream streamAttachPhoto = new MemoryStream();
                attachPhoto.Compress(CompressFormat.Png, 50, streamAttachPhoto);
                Bitmap resizedPhoto = BitmapFactory.DecodeStream(streamAttachPhoto);
                byte[] arrayAttachPhoto = streamAttachPhoto.ToArray();
                return convertedPhoto = Convert.ToBase64String(arrayAttachPhoto);
            }
            return convertedPhoto;
        }

        internal void OnCameraClicked()
        {
            // The camera opens only when permission is already granted; otherwise permission is
            // requested and no navigation happens.
            bool hasCameraPermission = (view?.HasCameraPermission()).Value;
            if (hasCameraPermission)
                view?.NavigateToCamera();
            else
                view?.RequestCameraPermision();
        }

        internal void OnGalleryClicked()
        {
            view?.NavigateToGalery();
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}

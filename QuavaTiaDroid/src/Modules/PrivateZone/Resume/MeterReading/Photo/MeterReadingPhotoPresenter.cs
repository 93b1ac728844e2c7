/*
 * Turns the photo held by the view into a meter reading through three chained service calls:
 * request an upload URI and file name, upload the grayscale Base64 PNG there, then ask the service
 * to process the image. Each call starts the next only on success, and the last hands the
 * recognised value, accuracy and operation id to the view. Any failure goes to CheckStatusCode,
 * which shows an error and hides the loader. Once OnDestroy clears the view, every view call is
 * skipped.
 */
using Android.Graphics;
using Bussiness.Base;
using Bussiness.Facade;
using Common;
using Common.functions;
using Data.models.Home;
using Data.models.Request.SelfReading.GetUriTaskImage;
using Data.models.Request.SelfReading.ProcessAlImage;
using Data.models.Request.SelfReading.UploadImage;
using Data.models.Response.SelfReading.GetUriTaskImage;
using Data.models.Response.SelfReading.ProcessAlImage;
using Data.services.Result;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.PhotoReadingSelection;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Photo
{
    public class MeterReadingPhotoPresenter : BasePresenter
    {
        IMeterReadingPhotoView view;
        public MeterReadingPhotoPresenter(IMeterReadingPhotoView meterReadingPhotoView)
        {
            view = meterReadingPhotoView;
        }

        internal void OnClickedTakePhoto()
        {
            view?.GoToTakePhoto();
        }

        /// <summary>
        /// Entry point of the chain. The loader shown here is hidden on the early exit below, in
        /// CheckStatusCode, or after the processing step succeeds.
        /// </summary>
        internal async void SendRequestPhoto()
        {
            view?.ShowLoading();
            var bodyGetUriTaskImage = GetUriTaskImage();
            var response = await SelfReadingBussinesFacade.Instance.GetUriTaskImage(bodyGetUriTaskImage);
            // When RetrieveResponse yields true, the chain stops without reading the body or
            // reporting a status.
            if(await SSLExceptionManagerCore.RetrieveResponse(response))
            {
                view?.HideLoading();
                return;
            }
            GetUriTaskImageResponse item = response.ResponseBody as GetUriTaskImageResponse;

            if (response.Success)
            {
                // Only the first returned image entry is used; if it is absent, or its URI or file
                // name is empty, an empty string is passed on instead.
                var cdnTempUri = !string.IsNullOrEmpty(item.Body.alcdnimageDTOs.FirstOrDefault()?.cdnTempUri) ? item.Body.alcdnimageDTOs.FirstOrDefault().cdnTempUri : string.Empty;
                var fileName = !string.IsNullOrEmpty(item.Body.alcdnimageDTOs.FirstOrDefault()?.filename) ? item.Body.alcdnimageDTOs.FirstOrDefault().filename : string.Empty;
                CallUploadImage(cdnTempUri, fileName);
            }
            else
            {
                CheckStatusCode(response.StatusCode);
            }
        }

        /// <summary>
        /// Second link: uploads the photo to the URI and file name from the first call and, on
        /// success, starts processing.
        /// </summary>
        private async void CallUploadImage(string cdnTempUri, string fileName)
        {
            var bodyUploadImage = UploadImage(cdnTempUri, fileName);
            var response = await SelfReadingBussinesFacade.Instance.UploadImage(bodyUploadImage);

            if (response.Success)
            {
                CallProcessAlImage();
            }
            else
            {
                CheckStatusCode(response.StatusCode);
            }
        }

        private async void CallProcessAlImage()
        {
            var bodyProcessAlImage = ProcessALImage();
            var response = await SelfReadingBussinesFacade.Instance.ProcessAlImage(bodyProcessAlImage);
            ProcessAlImageResponse resultResponse = response.ResponseBody as ProcessAlImageResponse;

            if (response.Success)
            {
                List<ProcessAlImageBodyDTOsResponse> headers = new List<ProcessAlImageBodyDTOsResponse>();
                headers = resultResponse.Body.aivaluesRecognitionDTOs;
                // All three values come from the first recognition entry; an empty list yields the
                // default value for each.
                var readingValue = headers.Select(x => x.value).FirstOrDefault();
                var accuracyValue = headers.Select(x => x.accuracy).FirstOrDefault();
                var operaationId = headers.Select(x => x.aiOperationId).FirstOrDefault();
                // The same three values also go into a request payload object, so the view
                // receives them both separately and packed.
                var MeteringObject =  new Data.models.Request.SelfReading.PostAlTask.PostAlTaskDataPayloadDTOsItemBody
                {
                    aiValue = readingValue,
                    aiAccuracy = accuracyValue,
                    aiOperationId = operaationId
                };
                
                view?.SetActivityFinish(readingValue, accuracyValue, operaationId, MeteringObject);
                view?.HideLoading();
            }
            else
            {
                CheckStatusCode(response.StatusCode);
            }
        }

        public BodyGetUriTaskImageRequest GetUriTaskImage()
        {
            var tokenId = view?.GetTokenId();
            var taskId = view?.GetTaskId();
            var tag = view?.GetTag();
            // The supply id comes from the first SupplyPrincipal in the Realm store, not from the
            // view.
            var supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            var supplyId = supply.CodigoSuministro;
            var bodyGetUriTaskImage = new BodyGetUriTaskImageRequest
            {
                Authentication = tokenId,
                Country_Code = "COLOMBIA",
                supplyID = supplyId,
                taskId = taskId,
                tags = new List<UriTaskIDTOsItemBody>
                    {
                        new UriTaskIDTOsItemBody
                        {
                            // The view's single tag becomes the only entry of the tags list.
                            tags = tag
                        }
                    }
            };
            return bodyGetUriTaskImage;
        }

        public BodyUploadImageRequest UploadImage(string tempUri, string fileName)
        {
            // file carries the Base64 text from ValidatePhoto, or an empty string when the view
            // has no bitmap.
            var picture = ValidatePhoto();
            var bodyUploadImage = new BodyUploadImageRequest
            {
                cdnTempUri = tempUri,
                file = picture,
                filename = fileName
            };
            return bodyUploadImage;
        }

        public BodyProcessAlImageRequest ProcessALImage()
        {
            var tokenId = view?.GetTokenId();
            var tag = view?.GetTag();
            var taskId = view?.GetTaskId();
            var supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            var supplyId = supply.CodigoSuministro;
            var bodyProcessAlImage =  new BodyProcessAlImageRequest
            {
                Authentication = tokenId,
                Country_Code = "COLOMBIA",
                supplyID = supplyId,
                tag = tag,
                taskId = taskId
            };
            return bodyProcessAlImage;
        }

        /// <summary>
        /// Builds the upload payload: the bitmap is made grayscale, PNG-encoded into memory, and
        /// then the stream's bytes are turned into Base64 text.
        /// </summary>
        private string ValidatePhoto()
        {
            Bitmap bitmap    = TransformedBitmap();
            string pictureEncoded = string.Empty;
            if (bitmap != null)
            {
                MemoryStream stream = new MemoryStream();
                // PNG is lossless, so the quality value 50 does not change the output.
                bitmap.Compress(Bitmap.CompressFormat.Png, 50, stream);
                Bitmap image = BitmapFactory.DecodeStream(stream);
                return pictureEncoded =  Convert.ToBase64String(stream.ToArray());
            }
            return pictureEncoded;
        }

        /// <summary>
        /// Converts the view's bitmap to grayscale in place by drawing it onto itself through a
        /// saturation-0 color matrix, then returns that same object. Canvas requires the bitmap to
        /// be mutable.
        /// </summary>
        private Bitmap TransformedBitmap()
        {
            Bitmap bitmap = view?.GetBitmap();
            if (bitmap == null)
            {
                return null;
            }
            Canvas canvas = new Canvas(bitmap);
            Paint paint = new Paint();
            ColorMatrix grayScale = new ColorMatrix();
            grayScale.SetSaturation(0);

            ColorMatrixColorFilter filter = new ColorMatrixColorFilter(grayScale);
            paint.SetColorFilter(filter);
            canvas.DrawBitmap(bitmap, 0, 0, paint);

            return bitmap;
        }

        public void CheckStatusCode(int statusCodeError)
        {
            // Status mapping: -999 shows the system error and -1 shows the internet error. Any
            // other code shows the invalid-data message.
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
            // Runs for every code, so each failure in the chain ends with the loader hidden.
            view?.HideLoading();
        }

        public override void OnDestroy()
        {
            view = null;
        }
    }
}

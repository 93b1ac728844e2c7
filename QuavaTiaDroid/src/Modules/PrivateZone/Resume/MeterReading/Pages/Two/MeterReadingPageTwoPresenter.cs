/*
 * Checks the readings against their expected ranges and, when they pass, posts a single task
 * request built from the view's token, task id, location and readings together with the first
 * stored supply. The send path runs check, loading, request build, post, SSL handling, then either
 * the summary or a status error, with loading cleared at the end of both outcomes. The view
 * reference is shared by every method and is cleared by OnDestroy, after which the
 * null-conditional calls do nothing. The photo button chooses between the camera and a permission
 * request, and ValidateEnableButton keeps the confirm button in step with the entered values.
 */
using Android.Locations;
using Bussiness.Base;
using Bussiness.Facade;
using Bussiness.Properties;
using Common.functions;
using Data.models.Home;

using Data.models.Request.SelfReading.PostAlTask;
using Data.models.Response.SelfReading;
using Data.services.Result;
using QuavaTia.Droid.App.AdobeAnalytics;
using QuavaTia.Droid.App.SSLExceptionManager;
using QuavaTia.Droid.Modules.Commons;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Pages.One;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.Pages.Two
{
    /// <summary>
    /// Sends the confirmed readings after checking them against the expected range.
    /// </summary>
    public class MeterReadingPageTwoPresenter : BasePresenter
    {
        /// <summary>
        /// Held until OnDestroy. Every use written as view?. is skipped once it is null.
        /// </summary>
        private IMeterReadingPageTwoView view;
        public MeterReadingPageTwoPresenter(IMeterReadingPageTwoView meterReadingPageTwoView)
        {
            view = meterReadingPageTwoView;
        }

        public override void OnDestroy()
        {
            // Calls made after the await in the send path use view?., so a send that finishes
            // after the screen is gone touches nothing.
            view = null;
        }

        internal void OnClickedPhotoButton()
        {
            // A null view gives null, which is not equal to true, so the else branch runs and its
            // null-conditional call also does nothing.
            if (view?.HasCameraPermission() == true)
            {
                view?.GoToCameraPhoto();
            }
            else
            {
                view?.RequestCameraPermision();
            }
        }

        /// <summary>
        /// Async void, so a caller cannot await this or catch its exceptions.
        /// </summary>
        internal async void OnclickedSendReadingButton()
        {
            
            // selfReadingOutOfRange returns true when the readings are acceptable, so a false
            // result is what triggers the range error.
            if (!OutRangeReading())
            {
                // The range-error branch sends nothing and records only the failed step.
                view?.ShowOutRangeError();

                AdobeHelper.TrackSelfReadingStepOk_Ko(
                    true,
                    "app:co:selfreading:selfreading:stepKO",
                    false,
                    "La lectura se encuentra fuera de rango ",
                    " "
                    );
            }
            else
            {
                view?.ShowLoading();
                // The body is built before the await, so the token, task, location and readings
                // are read while the view is still attached.
                var bodyProcessAlTask = ProcessALImage();
                var responseAlTask = await SelfReadingBussinesFacade.Instance.PostAlTask(bodyProcessAlTask);

                // A handled SSL failure stops the send without showing a status error.
                if(await SSLExceptionManagerCore.RetrieveResponse(responseAlTask))
                {
                    view?.HideLoading();
                    return;
                }

                // On success the summary is opened first and the successful step is tracked
                // afterwards.
                if (responseAlTask.Success)
                {
                    view?.GotoSummary();
                    AdobeHelper.TrackSelfReadingStepOk_Ko(
                          true,
                          "app:co:selfreading:selfreading:stepOK",
                          true,
                          " ",
                          " "
                          );
                }
                else
                {
                    // This CheckStatusCode leaves loading visible, so the HideLoading below covers
                    // both the success and the error branch.
                    CheckStatusCode(responseAlTask.StatusCode);
                }
                view?.HideLoading();
            }

        }
        public BodyPostAlTaskRequest ProcessALImage()
        {

            // Both ids are null when the view has already been cleared.
            var tokenId = view?.GetTokenId();
            var erpDataTest = BusinessConstants.EvvanixID();
            var taskId = view?.GetTaskId();
            // Takes the first stored supply, and throws when none is stored.
            var supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            var supplyId = supply.CodigoSuministro;
            var bodyPostAlTask = new BodyPostAlTaskRequest
            {
                Authentication = tokenId,
                Country_Code = "COLOMBIA",
                supplyID = supplyId,
                AlTaskExecDTO = new List<PostAlTaskDTOsItemBody>
                    {
                        new PostAlTaskDTOsItemBody
                        {
                            // The request always carries exactly one task entry.
                            taskId = taskId,
                            alChannel = "APP",
                            userName = erpDataTest,
                            flagUserConsent = "1",
                            taskExecutionUserDataPayload = PostAlTaskDataPayload()
                        }
                    }
            };
            return bodyPostAlTask;
        }

        public PostAlTaskBodyDataPayload PostAlTaskDataPayload()
        {
            // Dereferences the view directly, so calling this after OnDestroy throws. Coordinates
            // are narrowed to float.
            var latitude = (float)view.GetLatitude();
            var longitude = (float)view.GetLongitude();
            // The upload date is local time formatted as "yyyy-MM-dd HH:mm:ss" with the space
            // replaced by "T", so it has no time-zone offset. The additional info is always empty.
            var postAlTaskBodyDataPayload = new PostAlTaskBodyDataPayload
            {
                latitude = latitude,
                longitude = longitude,
                meteringAdditionalInfo = "",
                uploadDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss").Replace(" ", "T"),
                valueMetering = CrateValueMeteringList()
            };
            return postAlTaskBodyDataPayload;
        }

        /// <summary>
        /// Builds one payload entry per reading, carrying the final value together with the AI
        /// value, accuracy, operation id and reading mode.
        /// </summary>
        private List<PostAlTaskDataPayloadDTOsItemBody> CrateValueMeteringList()
        {
            string tag = view?.GetTag();
            List<PostAlTaskDataPayloadDTOsItemBody> valueMeteringList = new List<PostAlTaskDataPayloadDTOsItemBody>();
            // With a null view this list is null, and the ForEach call then throws a
            // NullReferenceException.
            List<MeterReadingPhotoViewer> list = view?.GetMeteringReadingList();
            list.ForEach(item =>
            {
                var meteringObject = new PostAlTaskDataPayloadDTOsItemBody();
                meteringObject.value = item.GetValue();
                meteringObject.aiValue = item.GetAiValue();
                meteringObject.aiAccuracy = item.GetAiAccuracy();
                meteringObject.aiOperationId = item.GetAiOperationIds();
                meteringObject.readingMode = item.GetReadingModes();
                meteringObject.tag = item.GetTag();
                valueMeteringList.Add(meteringObject);
                
            });

            return valueMeteringList;
        }
        
        /// <summary>
        /// Maps -999 to a system error and -1 to a connectivity error. Any other code, for example
        /// 500, is shown as invalid data.
        /// </summary>
        public void CheckStatusCode(int statusCodeError)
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

        private bool OutRangeReading()
        {
            // The expected ranges come from the view and are compared against the value and tag
            // pairs built by ChangeItemList.
            var readingTaskList = view?.GetReadingInfoList();
            var readingItemsList = ChangeItemList();
           var result = Functions.selfReadingOutOfRange(readingTaskList, readingItemsList);
            return result;
        }

        /// <summary>
        /// Only the value and tag are copied, because that is all the range check compares.
        /// </summary>
        private List<PostAlTaskDataPayloadDTOsItemBody> ChangeItemList()
        {
            var readingList = new List<PostAlTaskDataPayloadDTOsItemBody>();
            var readings = view?.GetMeteringReadingList();
            // A null list from a cleared view makes this loop throw.
            foreach(var reading in readings)
            {
                var item = new PostAlTaskDataPayloadDTOsItemBody();
                item.value = reading.GetValue();
                item.tag = reading.GetTag();
                readingList.Add(item);
            }
            return readingList;
        }

        /// <summary>
        /// The confirm button is enabled only when no reading is 0, so a genuine reading of 0 also
        /// keeps it disabled. An empty list enables it.
        /// </summary>
        internal void ValidateEnableButton()
        {
            List<MeterReadingPhotoViewer> items = view?.GetMeteringReadingList();
            var validate = true;
            // The loop does not stop at the first zero. For values 120 and 0, validate ends false
            // and the button is disabled.
            foreach (MeterReadingPhotoViewer item in items)
            {
                if(item.GetValue() == 0)
                {
                    validate = false;
                }
            }
            if (validate)
            {
                // The view is dereferenced directly here, so calling this after OnDestroy throws.
                view.EnableConfirmButton();
            }
            else
            {
                view.DisableConfirmButton();
            }
        }
    }
}

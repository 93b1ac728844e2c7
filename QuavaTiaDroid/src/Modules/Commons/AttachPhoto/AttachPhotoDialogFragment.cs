/*
 * Shows a bottom sheet offering gallery or camera and forwards the user's pick to an
 * IAttachPhotoFragmentView. OnCreateView inflates the layout and finds both option rows, and
 * OnViewCreated then wires their clicks, so the rows exist before handlers are attached. Each
 * click calls the view's callback and then closes the sheet.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.BottomSheet;

namespace QuavaTia.Droid.Modules.Commons.AttachPhoto
{
    public class AttachPhotoDialogFragment : BottomSheetDialogFragment
    {
        private LinearLayout galeryLinearLayout;
        private LinearLayout cameraLinearLayout;
        private IAttachPhotoFragmentView view;
        /// <summary>
        /// Must be called before the user taps an option; if no view is set, a tap only dismisses
        /// the sheet.
        /// </summary>
        public void SetAttachPhotoView(IAttachPhotoFragmentView view) => this.view = view;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetStyle((int)DialogFragmentStyle.Normal, Resource.Style.TransparentDialog);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the dialog fragment adds the returned view to its
            // window itself.
            View view = inflater.Inflate(Resource.Layout.attach_photo_fragment, container, false);
            findViews(view);
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            SetFieldEvents();
        }

        private void SetFieldEvents()
        {
            galeryLinearLayout.Click += (a, b) =>
            {
                view?.OnGalleryClicked();
                // Dismiss runs after the callback, so the view is notified before the sheet
                // closes.
                Dismiss();
            };
            cameraLinearLayout.Click += (a, b) =>
            {
                view?.OnCameraClicked();
                Dismiss();
            };
        }

        private void findViews(View view)
        {
            galeryLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.btn_Galery);
            cameraLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.btn_Camera);
        }
    }
}

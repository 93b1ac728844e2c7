/*
 * Bottom sheet that shows the captured meter photo with the automatically read value. The user can
 * accept that value, retake the photo, or type the reading by hand. SetAttachPhotoView must run
 * before the sheet is shown, since OnViewCreated reads the bitmap, tag, value and accuracy it
 * stores. Each choice reports back to the attached ISelecionPhotoView and dismisses the sheet. A
 * SelectionPhotoDialogPresenter watches the typed text and toggles the manual confirm button
 * through the ISelectionPhotoValidationView methods here.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.BottomSheet;
using Google.Android.Material.TextField;
using System;
using System.Globalization;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.MeterReading.PhotoReadingSelection
{
    public class SelectionPhotoDialogFragment : BottomSheetDialogFragment, ISelectionPhotoValidationView
    {
        private ISelecionPhotoView view;
        private Button confirmButton;
        private Button retryButton;
        private Button confirmKeyboardButton;
        private Button cancelKeyboardButton;
        private Button keyBoardOptionButton;
        private Bitmap bitmap;
        private ImageView photoImageView;
        private LinearLayout higConsumptionLinearLayout;
        private LinearLayout keyBoardOptionLinearLayout;
        private EditText readingEditText;
        /// <summary>
        /// Value read from the photo; it is shown in the title and returned unchanged when the user
        /// confirms it.
        /// </summary>
        private float aiValue;
        private TextView rateTitleTextView;
        private string titleTag;
        private TextInputLayout rateKeyboadHintTextInputLayout;
        /// <summary>
        /// Recognition confidence; LoadServiceView offers the confirm button only at 0.5 or above.
        /// </summary>
        private double accuracy;
        private SelectionPhotoDialogPresenter presenter;

        public void SetAttachPhotoView(ISelecionPhotoView view, Bitmap bitmap, float aiValue,string titleTag, double accuracy)
        {
            this.view = view;
            this.bitmap = bitmap;
            this.aiValue = aiValue;
            this.titleTag = titleTag;
            this.accuracy = accuracy;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The style must be set in OnCreate, before the dialog is built, for the bottom-sheet
            // theme to apply.
            SetStyle(BottomSheetDialogFragment.StyleNormal, Resource.Style.BottomSheetDialogStyle);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the dialog adds the returned view itself.
            View view = inflater.Inflate(Resource.Layout.app_self_reading_photo_selection_dialog, container, false);

            findViews(view);

            return view;
        }

        private void findViews(View view)
        {
            confirmButton = view.FindViewById<Button>(Resource.Id.confirmButton);
            retryButton = view.FindViewById<Button>(Resource.Id.retryButton);
            keyBoardOptionButton = view.FindViewById<Button>(Resource.Id.keyBoardOptionButton);
            photoImageView = view.FindViewById<ImageView>(Resource.Id.photoImageView);
            higConsumptionLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.higConsumptionLinearLayout);
            keyBoardOptionLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.keyBoardOptionLinearLayout);
            readingEditText = view.FindViewById<EditText>(Resource.Id.readingEditText);
            confirmKeyboardButton = view.FindViewById<Button>(Resource.Id.confirmKeyboardButton);
            cancelKeyboardButton = view.FindViewById<Button>(Resource.Id.cancelKeyboardButton);
            rateTitleTextView = view.FindViewById<TextView>(Resource.Id.rateTitleTextView);
            rateKeyboadHintTextInputLayout = view.FindViewById<TextInputLayout>(Resource.Id.rateKeyboadHintTextInputLayout);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The presenter is created before the handlers are wired, because the TextChanged
            // handler calls it.
            presenter = new SelectionPhotoDialogPresenter(this);
            SetFieldEvents();
            photoImageView.SetImageBitmap(bitmap);
            rateKeyboadHintTextInputLayout.Hint = GetString(Resource.String.self_reading_photo_dialog_edit_text_title, titleTag);
            // Not cancelable, so back presses and outside touches do not close the sheet; only the
            // buttons dismiss it.
            Cancelable = false;
            LoadServiceView();
        }

        private void SetFieldEvents()
        {
            // Every edit re-checks the text, enabling or disabling the manual confirm button.
            readingEditText.TextChanged += (a, b) => presenter.OnSupplyChanged();

            confirmButton.Click += (a, b) =>
            {
                // Accepting passes the stored value with the continue-reading label.
                view?.OnConfirmClicked(bitmap, aiValue, GetString(Resource.String.self_reading_photo_dialog_continue_read));
                Dismiss();
            };

            retryButton.Click += (a, b) => 
            { 
                view?.OnRetryClicked();
                Dismiss();
            };

            // Switches from the photo result section to manual entry, then focuses the field and
            // opens the soft keyboard.
            keyBoardOptionButton.Click += (a, b) =>
            {
                higConsumptionLinearLayout.Visibility = ViewStates.Gone;
                keyBoardOptionLinearLayout.Visibility = ViewStates.Visible;
                readingEditText.RequestFocus();
                var imm = (Android.Views.InputMethods.InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                imm.ShowSoftInput(readingEditText, 0);
            };

            confirmKeyboardButton.Click += (a, b) => 
            { 
                 // Parsed with the invariant culture, so a comma is read as a thousands separator.
                 // Text that is not a number leaves the sheet open.
                 if (!float.TryParse(readingEditText.Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture.NumberFormat, out float reading))
                     return;
                 // Example: "1,234.5" reaches the view as 1234.5, labelled as a manual reading.
                 view?.ConfirmKeyBoardClicked(bitmap, reading, GetString(Resource.String.self_reading_photo_dialog_manual_read));
                Dismiss(); 
            };

            // Cancel closes the sheet without notifying the view.
            cancelKeyboardButton.Click += (a, b) =>
            {
                Dismiss();
            };
        }

        private void LoadServiceView()
        {
            // The threshold is inclusive. At 0.5 the sheet shows the read value and the confirm
            // button; at 0.49 it shows the not-read message and leaves the confirm button as laid
            // out.
            if (accuracy >= 0.5)
            {
                rateTitleTextView.Text = GetString(Resource.String.self_reading_photo_dialog_photo_readed, aiValue);
                confirmButton.Visibility = ViewStates.Visible;
            }
            else
            {
                rateTitleTextView.Text = GetString(Resource.String.self_reading_photo_dialog_no_photo_readed);
            }
        }

        /// <summary>
        /// Called by the presenter when the typed text is non-empty; it restyles the button to its
        /// active look.
        /// </summary>
        public void EnableSubmitButton()
        {
            confirmKeyboardButton.Enabled = true;
            confirmKeyboardButton.Background = Activity.GetDrawable(Resource.Drawable.app_background_button_active);
            confirmKeyboardButton.SetTextColor(Activity.GetColorStateList(Resource.Color.colorText));
        }
        public void DisableSubmitButton()
        {
            confirmKeyboardButton.Enabled = false;
            confirmKeyboardButton.Background = Activity.GetDrawable(Resource.Drawable.app_background_button_disable);
            confirmKeyboardButton.SetTextColor(Activity.GetColorStateList(Resource.Color.colorTextButtonDisable));
        }
        /// <summary>
        /// Returns the raw, unparsed text; the presenter only checks it for emptiness.
        /// </summary>
        public string GetReadingText()
        {
            return readingEditText.Text;
        }
    }
}

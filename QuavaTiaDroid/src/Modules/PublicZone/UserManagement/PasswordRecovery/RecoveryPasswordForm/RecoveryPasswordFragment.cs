/*
 * Drives the first step of password recovery: a form where the user picks a document type from a
 * spinner and types a document number. FindViews binds every widget field, and the setup in
 * OnViewCreated dereferences those fields, so FindViews must have run first. Widget events go to a
 * presenter. The presenter calls back through the view interface to read the inputs, prefill them,
 * show field errors and dialogs, and toggle the next button. It ends by handing an email and the
 * document number to the hosting activity. The document type string selected in the spinner is
 * shared state that picks both the input hint and the error message.
 */
using System;
using System.Text;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Autofac;
using AndroidX.AppCompat.App;
using Google.Android.Material.TextField;
using Common.functions;
using Data.models;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.Utils;
using FR.Ganfra.Materialspinner;
using Plugin.Connectivity;

namespace QuavaTia.Droid.Modules.PublicZone.UserManagement.PasswordRecovery.RecoveryPasswordForm
{
    public class RecoveryPasswordFragment : BaseFragment, IRecoveryPasswordFormView
    {
        public const string TAG = "RecoveryPasswordFragment";

        /// <summary>
        /// Keys for prefilled values in the fragment's Arguments. GetDocumentTypeExtra and
        /// GetDocumentNumberExtra read them, so a caller that wants a prefilled form must store
        /// strings under exactly these keys.
        /// </summary>
        public const string DOCUMENT_TYPE_EXTRA = "DOCUMENT_TYPE_EXTRA";
        public const string DOCUMENT_NUMBER_EXTRA = "DOCUMENT_NUMBER_EXTRA";

        private RecoveryPasswordFormPresenter presenter;
        private LoadingDialog loadingDialog;
        private InfoDialog infoDialog;
        /// <summary>
        /// Kept as a field so ShowDefaultDocumentType can turn a document type string back into a
        /// spinner position.
        /// </summary>
        private ArrayAdapter<string> documentTypeAdapter;

        private TextView appBarTitle;
        private LinearLayout backLinearLayout;
        private MaterialSpinner documentTypeMaterialSpinner;
        private TextInputLayout documentTextInputLayout;
        private EditText documentEditText;
        private Button nextButton;

        public static RecoveryPasswordFragment NewInstance()
        {
            var fragment = new RecoveryPasswordFragment();
            return fragment;
        }

        public override int ProvideLayoutId()
        {
            return Resource.Layout.fragment_password_recovery_form;
        }

        public override void OnViewCreated(View view, Android.OS.Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The presenter must exist before SetUpDocumentType runs, because that method calls
            // presenter.OnDocumentTypeChanged. Building the presenter later would make that call
            // hit a null field.
            presenter = new RecoveryPasswordFormPresenter(this);
            SetUpToolbar();
            SetFieldEvents();
            SetUpDocumentType();
            SetUpDialogs();
            // Runs last, after the adapter and dialogs exist, so view methods that rely on them,
            // such as ShowDefaultDocumentType, are ready if the presenter calls them from here.
            presenter.GetExtras();
        }

        #region General Functions
        private void SetUpDialogs()
        {
            loadingDialog = new LoadingDialog(Activity);
            // The dialog starts with the connection error text. Every error method below calls
            // SetMessage before showing it, so this one instance is reused for all three messages.
            var errorMessage = Resources.GetString(Resource.String.connection_error_message_description);
            infoDialog = new InfoDialog(errorMessage);
        }

        private void SetUpDocumentType()
        {
            // The spinner entries are the raw strings of this array. GetDocumentType returns the
            // selected one, and UpdateDocumentNumberHint compares it with "CE", "CC", "NIT" and
            // "NUIP", so an entry gets a hint only if it matches one of those texts exactly.
            string[] arrayDocumentType = Resources.GetStringArray(Resource.Array.DocumentLogin_arrays);
            documentTypeAdapter = new ArrayAdapter<string>(
                Context,
                Android.Resource.Layout.SimpleSpinnerItem,
                arrayDocumentType
            );
            documentTypeAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            documentTypeMaterialSpinner.Adapter = documentTypeAdapter;
            documentTypeMaterialSpinner.SetPaddingSafe(0, 0, 0, 0);
            // Tells the presenter about the initial selection as soon as the adapter is attached,
            // in addition to the later ItemSelected events.
            presenter.OnDocumentTypeChanged();
        }
        private void SetUpToolbar()
        {
            appBarTitle.Text = GetString(Resource.String.title_password_change);
            backLinearLayout.Visibility = ViewStates.Visible;
        }

        private void SetFieldEvents()
        {
            backLinearLayout.Click += delegate
            {
                Activity.OnBackPressed();
            };
            // Setting Text from code also raises TextChanged. ShowDefaultDocumentNumber and
            // SetDocumentNumberWithoutWhiteSpace therefore re-enter OnDocumentNumberChanged, and a
            // handler that rewrites the text must settle on a stable value for this to stop.
            documentEditText.TextChanged += (sender, e) =>
            {
                presenter.OnDocumentNumberChanged();
            };
            documentTypeMaterialSpinner.ItemSelected += (sender, e) =>
            {
                presenter.OnDocumentTypeChanged();
            };
            nextButton.Click += delegate
            {
                presenter.OnNextButtonClicked();
            };
        }
        #endregion

        #region Interfaz methods
        public override void FindViews(View view)
        {
            appBarTitle = view.FindViewById<TextView>(Resource.Id.appBarTitle);
            backLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            documentTypeMaterialSpinner = view.FindViewById<MaterialSpinner>(Resource.Id.documentTypeMaterialSpinner);
            documentTextInputLayout = view.FindViewById<TextInputLayout>(Resource.Id.documentTextInputLayout);
            documentEditText = view.FindViewById<EditText>(Resource.Id.documentEditText);
            nextButton = view.FindViewById<Button>(Resource.Id.nextButton);
        }
        public string GetDocumentNumberExtra()
        {
            // Returns an empty string instead of null when there are no Arguments or the key is
            // absent. NewInstance creates the fragment without Arguments, so on that path both
            // extras come back empty.
            return Arguments?.GetString(DOCUMENT_NUMBER_EXTRA) ?? string.Empty;
        }

        public string GetDocumentTypeExtra()
        {
            return Arguments?.GetString(DOCUMENT_TYPE_EXTRA) ?? string.Empty;

        }

        public void ShowDefaultDocumentNumber(string documentNumber)
        {
            documentEditText.Text = documentNumber;
        }

        public void ShowDefaultDocumentType(string documentType)
        {
            // The adapter finds the string by equality with the array entries and returns -1 when
            // it is not among them.
            var documentTypePosition = documentTypeAdapter.GetPosition(documentType);
            documentTypeMaterialSpinner.SetSelection(documentTypePosition);
        }

        public bool HasConnection()
        {
            return CrossConnectivity.Current.IsConnected;
        }

        public void ShowLoadingDialog()
        {
            loadingDialog.ShowDialog();
        }

        public void HideLoadingDialog()
        {
            loadingDialog.HideDialog();
        }

        public void ShowNotConnectionError()
        {
            string errorMessage = Resources.GetString(Resource.String.connection_error_message_description);
            infoDialog.SetMessage(errorMessage);
            infoDialog.Show(Activity.SupportFragmentManager, "InfoDialog");
        }

        public void ShowDefaultError()
        {
            string errorMessage = Resources.GetString(Resource.String.unexpected_error_error_message_description);
            infoDialog.SetMessage(errorMessage);
            infoDialog.Show(Activity.SupportFragmentManager, "InfoDialog");
        }

        public void ShowInvalidData()
        {
            string errorMessage = Resources.GetString(Resource.String.data_error_error_message_description);
            infoDialog.SetMessage(errorMessage);
            infoDialog.Show(Activity.SupportFragmentManager, "InfoDialog");
        }

        public void SetDocumentNumberWithoutWhiteSpace(string documentNumberFormat)
        {
            // Replacing the text moves the cursor to the start, so it is put back at the end. For
            // example, after "12 345" becomes "12345", the cursor sits at position 5.
            documentEditText.Text = documentNumberFormat;
            documentEditText.SetSelection(documentEditText.Text.Length);
        }

        public void EnableNextButton()
        {
            // The enabled state and the look change together: the green drawable and normal text
            // color here, the disabled drawable and color in DisableNextButton.
            nextButton.Enabled = true;
            nextButton.Background = Context.GetDrawable(Resource.Drawable.button_green);
            nextButton.SetTextColor(Context.GetColorStateList(Resource.Color.action_button_text));
        }

        public void DisableNextButton()
        {
            nextButton.Enabled = false;
            nextButton.Background = Context.GetDrawable(Resource.Drawable.button_green_disabled);
            nextButton.SetTextColor(Context.GetColorStateList(Resource.Color.action_button_text_disabled));
        }


        private void HideFieldError(EditText widget)
        {
            // Expects a TextInputLayout two levels above the EditText. With any other nesting the
            // cast gives null and the next line throws.
            TextInputLayout parentLayout = widget.Parent.Parent as TextInputLayout;
            parentLayout.ErrorEnabled = false;
            parentLayout.Error = null;
        }

        private void ShowFieldError(EditText widget, int resourceStringError)
        {
            // Resolves the string resource id and delegates to the string overload.
            ShowFieldError(widget, GetString(resourceStringError));
        }

        private void ShowFieldError(EditText widget, string stringError)
        {
            TextInputLayout parentLayout = widget.Parent.Parent as TextInputLayout;
            parentLayout.ErrorEnabled = true;
            parentLayout.SetErrorTextColor(Context.GetColorStateList(Resource.Color.error_color));
            parentLayout.Error = stringError;
        }

        public void UpdateDocumentNumberHint()
        {
            var documentNumberHint = 0;
            // The hint follows the selected type; for example, "NIT" picks the NIT label. Any
            // other text falls to the default and yields -1.
            switch (GetDocumentType())
            {
                case "CE":
                    {
                        documentNumberHint = Resource.String.field_label_identification_number_ce;
                        break;
                    }
                case "CC":
                    {
                        documentNumberHint = Resource.String.field_label_identification_number_cc;
                        break;
                    }
                case "NIT":
                    {
                        documentNumberHint = Resource.String.field_label_identification_number_nit;
                        break;
                    }
                case "NUIP":
                    {
                        documentNumberHint = Resource.String.field_label_identification_number_nuip;
                        break;
                    }
                default:
                    {
                        documentNumberHint = -1;
                        break;
                    }
            }
            TextInputLayout parentLayout = documentEditText.Parent.Parent as TextInputLayout;
            // Resource ids are positive, so this check treats the default -1 as "no hint" and
            // clears the hint to an empty string.
            parentLayout.Hint = documentNumberHint > 0 ? GetString(documentNumberHint) : "";
        }

        public void HideDocumentNumberError()
        {
            HideFieldError(documentEditText);
        }

        public string GetDocumentNumber()
        {
            return documentEditText.Text;
        }

        public string GetDocumentType()
        {
            // Requires a selection: SelectedItem is null when the spinner has none, and ToString
            // would then throw.
            return documentTypeMaterialSpinner.SelectedItem.ToString();
        }

        /// <summary>
        /// Mostrar error Formato inválido en documentos
        /// </summary>
        public void ShowDocumentNumberCeError()
        {
            ShowFieldError(documentEditText, Resource.String.supporting_label_recover_password_document_number_ce_invalid);
        }

        /// <summary>
        /// Each document type has its own invalid-format message. All four write into the same
        /// TextInputLayout, so the last call wins until HideDocumentNumberError clears it.
        /// </summary>
        public void ShowDocumentNumberCcError()
        {
            ShowFieldError(documentEditText, Resource.String.supporting_label_recover_password_document_number_cc_invalid);
        }

        public void ShowDocumentNumberNuipError()
        {
            ShowFieldError(documentEditText, Resource.String.supporting_label_recover_password_document_number_nuip_invalid);
        }

        public void ShowDocumentNumberNitError()
        {
            ShowFieldError(documentEditText, Resource.String.supporting_label_recover_password_document_number_nit_invalid);
        }

        /// <summary>
        /// Requires the hosting activity to implement IPasswordRecoveryView, because with any other
        /// host the cast gives null and the call throws. Passes the email and document number on to
        /// the verification step.
        /// </summary>
        public void NavigateToPasswordRecoveryValidation(string email, string documentNumber)
        {
            (Activity as IPasswordRecoveryView).ShowPasswordRecoveryVerification(email, documentNumber);
        }
        public override void OnDestroy()
        {
            // The presenter is notified before the base class teardown runs.
            presenter.OnDestroy();
            base.OnDestroy();
        }
        #endregion
    }
}

/*
 * Hosts the screen where the user picks a country, then an identification type, and types a
 * document number. Choosing a country swaps the list in the type spinner, and both choices are
 * cached in the country and document fields. Each keystroke and the finish button pass those
 * cached values, along with the views, to the shared SelectDocumentPresenter. The presenter
 * validates the input, styles the button and sends the request. The back control just finishes the
 * activity.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.Utils;
using FR.Ganfra.Materialspinner;
using Google.Android.Material.TextField;

namespace QuavaTia.Droid.App.AddDocument
{
    [Activity(Theme = "@style/ThemeNoToolbar", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class SelectDocumentActivity : BaseActivity
    {
        MaterialSpinner spDocumentCountry;
        MaterialSpinner spDocumentType;
        Button btnAddDocumentFinish;
        LinearLayout llBtnBack;
        TextView lblNameActivity;
        EditText txtNewDocument;
        TextInputLayout tilNewDocument;
        /// <summary>
        /// Upper-cased country label from the first spinner; it stays null until
        /// ItemSelectedCountry runs.
        /// </summary>
        string country;
        /// <summary>
        /// Raw text of the selected identification type, set only by ItemSelectedDocument.
        /// </summary>
        string document;

        public override int ProvideLayoutId() => Resource.Layout.activity_selectDocument;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            llBtnBack = FindViewById<LinearLayout>(Resource.Id.btnBackFloat);
            lblNameActivity = FindViewById<TextView>(Resource.Id.lblNameActivity);
            spDocumentCountry = FindViewById<MaterialSpinner>(Resource.Id.spDocumentCountry);
            spDocumentType = FindViewById<MaterialSpinner>(Resource.Id.spDocumentType);
            btnAddDocumentFinish = FindViewById<Button>(Resource.Id.btnAddDocumentFinish);
            txtNewDocument = FindViewById<EditText>(Resource.Id.txtNewDocument);
            tilNewDocument = FindViewById<TextInputLayout>(Resource.Id.til_new_document);

            spDocumentCountry.ItemSelected += ItemSelectedCountry;

            // Country names come from a string-array resource. Their upper-cased form must match
            // the case labels in ItemSelectedCountry and in the presenter's abbreviation switch,
            // or no type list or country code is chosen.
            var adapter = ArrayAdapter.CreateFromResource(this, Resource.Array.DocumentsCountryList, Android.Resource.Layout.SimpleSpinnerItem);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spDocumentCountry.Adapter = adapter;
            spDocumentType.ItemSelected += ItemSelectedDocument;

            // Revalidates on every edit using whatever country and type are cached at that moment.
            // Changing a spinner alone does not re-run validation until the text changes again.
            txtNewDocument.TextChanged += (a, b) => 
            {
                SelectDocumentPresenter.Instance.TxtCheckUserIdentificationValidate(this, country, txtNewDocument.Text ,document, tilNewDocument, spDocumentType, btnAddDocumentFinish);
            };

            // The EditText itself is passed, so the presenter reads the typed number at press time
            // rather than a copy taken here.
            btnAddDocumentFinish.Click += async (a, b) =>
            {
                await SelectDocumentPresenter.Instance.PressButtonAndCallService(this,
                txtNewDocument,
                country,
                document,
                btnAddDocumentFinish);
            };

            lblNameActivity.Text = "Agregar Nº documento";
            llBtnBack.Visibility = Android.Views.ViewStates.Visible;
            llBtnBack.Click += (a, b) =>
            {
                Finish();
            };
        }

        /// <summary>
        /// Stores the chosen type's text. The items are strings because the adapter is built from a
        /// string-array resource, which is what makes the cast hold.
        /// </summary>
        void ItemSelectedDocument(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            document = (string)spinner.GetItemAtPosition(e.Position);
        }

        /// <summary>
        /// Picks the identification-type array for the selected country. For example, "Chile"
        /// becomes "CHILE" and loads CL_Identification_Type. An unmatched name skips rebuilding the
        /// adapter, so the type spinner keeps its previous list and is only marked not activated.
        /// </summary>
        void ItemSelectedCountry(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            bool isNotHaveIdentificationType = false;
            Spinner spinner = (Spinner)sender;
            // ToUpper uses the current culture. The accented labels must upper-case to exactly
            // PERÚ, ESPAÑA and RUMANÍA to hit their cases.
            country = ((string)spinner.GetItemAtPosition(e.Position)).ToUpper();

            int layoutResource = Resource.Array.CO_Identification_Type;

            switch (country)
            {
                case "CHILE":
                    layoutResource = Resource.Array.CL_Identification_Type;
                    break;
                case "PERÚ":
                    layoutResource = Resource.Array.PE_Identification_Type;
                    break;
                case "BRASIL":
                    layoutResource = Resource.Array.BR_Identification_Type;
                    break;
                case "COLOMBIA":
                    layoutResource = Resource.Array.CO_Identification_Type;
                    break;
                case "ARGENTINA":
                    layoutResource = Resource.Array.AR_Identification_Type;
                    break;
                case "ESPAÑA":
                    layoutResource = Resource.Array.ES_Identification_Type;
                    break;
                case "ITALIA":
                    layoutResource = Resource.Array.IT_Identification_Type;
                    break;
                case "RUMANÍA":
                    layoutResource = Resource.Array.RO_Identification_Type;
                    break;
                default:
                    isNotHaveIdentificationType = true;
                    break;
            }
            if (!isNotHaveIdentificationType)
            {
                var adapter = ArrayAdapter.CreateFromResource(this, layoutResource, Android.Resource.Layout.SimpleSpinnerItem);
                adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                spDocumentType.Adapter = adapter;
            }
            else
            {
                spDocumentType.Activated = false;
            }
        }
    }
}

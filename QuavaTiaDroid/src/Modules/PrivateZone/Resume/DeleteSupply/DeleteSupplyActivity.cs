/*
 * Hosts the supplies fragment with a "select to delete" label. A tap from the fragment arrives
 * through ISupplyCallback and opens a DeleteSupplyDialog. Its delete callback logs an analytics
 * tap and hands the supply to DeleteSupplyPresenter. The presenter drives the rest through
 * IDeleteSupplyView: the loading overlay, one of three error messages in a single shared
 * GenericDialog, or UpdateSuppliesList after a successful unlink. The presenter is created first
 * in OnCreate and released in OnDestroy, after which its null-conditional view calls are dropped.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Data.models.Home;
using QuavaTia.Droid.Modules.Commons.Supplies;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.NavigationMenu;
using QuavaTia.Droid.Modules.PrivateZone.Resume.AddSupply.ListSupply;
using QuavaTia.Droid.Modules.Utils;

namespace QuavaTia.Droid.Modules.PrivateZone.Resume.DeleteSupply
{
    /// <summary>
    /// Removes a supply from the account: choosing one asks for confirmation, then it is unlinked
    /// and the list shows the rest. Portrait only.
    /// </summary>
    [Activity(Label = "DeleteSupplyActivity", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DeleteSupplyActivity : BaseActivity, IDeleteSupplyView, ISupplyCallback, DeleteSupplyDialog.IDeleteDialogSupply
    {
        /// <summary>
        /// Set up before anything in OnCreate can call it, including the back listener and the
        /// dialog callbacks.
        /// </summary>
        private DeleteSupplyPresenter presenter;
        /// <summary>
        /// One dialog serves all three error cases. Each Show method sets its text first, so the
        /// message given at construction is always replaced before display.
        /// </summary>
        private GenericDialog genericDialog;

        private TextView titleTextView;
        private LinearLayout backLinearLayout;
        private LinearLayout loadingRedLinearLayout;
        private FrameLayout supplyListFragment;

        public override int ProvideLayoutId() => Resource.Layout.activity_supply_list_delete;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            presenter = new DeleteSupplyPresenter(this);
            genericDialog = new GenericDialog(this, GetString(Resource.String.generic_request_fail_dialog_text));
            titleTextView = FindViewById<TextView>(Resource.Id.title);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.backLinearLayout);
            loadingRedLinearLayout = FindViewById<LinearLayout>(Resource.Id.loadingRedLinearLayout);
            supplyListFragment = FindViewById<FrameLayout>(Resource.Id.supplyListFragment);

            titleTextView.Text = GetString(Resource.String.add_supply_delete_toolbar_text);
            backLinearLayout.Visibility = ViewStates.Visible;
            // Back goes through the presenter, which answers with DoBack.
            backLinearLayout.Click += (sender, e) => presenter.OnClickedBackButton();
            ShowSuppliesList();
        }

        protected override void OnResume()
        {
            base.OnResume();
            SendAnalyticsScreen(this, "Eliminar cuenta");
        }

        public void ShowSuppliesList()
        {
            supplyListFragment.Visibility = ViewStates.Visible;
            // A SuppliesFragment can already be registered, for example one restored by the
            // fragment manager after recreation. In that case only the container is made visible,
            // so a second fragment is not stacked in it.
            if (SupportFragmentManager.FindFragmentByTag(nameof(SuppliesFragment)) != null)
            {
                return;
            }
            var transaction = SupportFragmentManager.BeginTransaction();
            transaction.Add(Resource.Id.supplyListFragment, SuppliesFragment.NewInstance(GetString(Resource.String.delete_supply_select_text)), nameof(SuppliesFragment));
            transaction.Commit();
        }

        public void HideSuppliesList()
        {
            // Only the container is hidden; the fragment stays registered and reappears with
            // ShowSuppliesList.
            supplyListFragment.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// The list fragment is replaced, so it loads the supplies that remain.
        /// </summary>
        public void UpdateSuppliesList(List<ListaSuministro> suppliesList)
        {
            // Removing the old fragment and adding the new one in one transaction keeps a single
            // fragment under the tag. The new instance gets only the label.
            var fragment = SupportFragmentManager.FindFragmentByTag(nameof(SuppliesFragment));
            var transaction = SupportFragmentManager.BeginTransaction();
            if (fragment != null)
            {
                transaction.Remove(fragment);
            }
            transaction.Add(Resource.Id.supplyListFragment, SuppliesFragment.NewInstance(GetString(Resource.String.delete_supply_select_text)), nameof(SuppliesFragment));
            transaction.Commit();
            // The toast confirms the deletion only after the presenter has finished its local
            // updates.
            Toast.MakeText(this, GetString(Resource.String.delete_supply_success_text), ToastLength.Short).Show();
        }

        public void OnSupplySelected(ListaSuministro supply)
        {
            // A new dialog is built on every tap. This activity is both its context and its
            // IDeleteDialogSupply listener, receiving OnClickedDelete or NavigateToParent.
            new DeleteSupplyDialog(this, this, supply).ShowDeleteDialog();
        }

        public void OnClickedDelete(ListaSuministro listaSuministro)
        {
            SendAnalyticsEvent("Eliminar cuenta", "Tap", "Eliminar");
            // The presenter owns the whole delete: the request, the error handling and the local
            // cleanup.
            presenter.DeleteSupply(listaSuministro);
        }

        public void NavigateToParent(ListaSuministro supply)
        {
            // Goes back through OnSupplySelected, so a fresh confirmation dialog opens for the
            // same supply.
            OnSupplySelected(supply);
        }

        public void ShowLoading()
        {
            loadingRedLinearLayout.Visibility = ViewStates.Visible;
        }

        public void HideLoading()
        {
            loadingRedLinearLayout.Visibility = ViewStates.Gone;
        }

        public void ShowSystemError()
        {
            // The text is reset on every call because the same dialog may last have shown another
            // error.
            genericDialog.SetMessage(GetString(Resource.String.generic_request_fail_dialog_text));
            genericDialog.ShowDialog();
        }

        public void ShowInternetError()
        {
            genericDialog.SetMessage(GetString(Resource.String.generic_no_internet_dialog_text));
            genericDialog.ShowDialog();
        }

        public void ShowInvalidData()
        {
            genericDialog.SetMessage(GetString(Resource.String.error_invalid_data));
            genericDialog.ShowDialog();
        }

        public void NavigateToResume()
        {
            var intent = new Intent(this, typeof(HomeActivity));
            // ClearTop clears the activities above an existing HomeActivity. Finish closes this
            // screen either way.
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            Finish();
        }

        public void NavigateToListSupply()
        {
            // With ClearTop, an AddSupplyListActivity already below this one becomes the top
            // again, with the activities above it cleared.
            var intent = new Intent(this, typeof(AddSupplyListActivity));
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            Finish();
        }

        public void DoBack()
        {
            Finish();
        }

        protected override void OnDestroy()
        {
            // The presenter drops its view first, so a delete still in flight cannot update this
            // destroyed screen.
            presenter.OnDestroy();
            base.OnDestroy();
        }
    }
}

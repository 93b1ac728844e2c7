/*
 * Shows the products menu with a back control and a make-turn entry. Taps go to the presenter,
 * which calls back into `DoBack` or `NavigateToMakeTurn`, and the make-turn tap also logs an
 * analytics event.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using QuavaTia.Droid.Modules.Core;
using QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Products.MakeTurn;

namespace QuavaTia.Droid.Modules.PrivateZone.MyEvvanix.Products
{

    [Activity(Label = "ProductsActivity")]
    public class ProductsActivity : BaseActivity, IProductsActivityView
    {
        ProductsPresenter productsPresenter;
        TextView appBarTitle;
        LinearLayout backLinearLayout;
        LinearLayout makeTurnLinearLayout;
        public override int ProvideLayoutId() => Resource.Layout.products_layout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(ProvideLayoutId());
            FindViews();
            SetTitle();
            SetViewEvents();
            backLinearLayout.Visibility = ViewStates.Visible;
            // The presenter is created after the handlers are attached. Each handler reads the
            // field only when a tap happens, so it is set by then.
            productsPresenter = new ProductsPresenter(this);
        }

        public void FindViews()
        {
            appBarTitle = FindViewById<TextView>(Resource.Id.navBarTitle);
            backLinearLayout = FindViewById<LinearLayout>(Resource.Id.navBarGroup);
            makeTurnLinearLayout = FindViewById<LinearLayout>(Resource.Id.layMakeTurn);
        }

        public void DoBack()
        {
            OnBackPressed();
        }

        public void NavigateToMakeTurn()
        {
            Intent intent = new Intent(this, typeof(MakeTurnActivity));
            // The make-turn screen is started on top of this one without flags, so going back from
            // it returns here.
            StartActivity(intent);
        }

        public void SetTitle()
        {
            this.appBarTitle.Text = base.GetString(Resource.String.products_activity_app_bar);
        }

        public void SetViewEvents()
        {
            backLinearLayout.Click += (a, b) => productsPresenter.OnClickedBackButton();
            makeTurnLinearLayout.Click += (a, b) =>
            {
                // The analytics event is logged before the presenter is asked to navigate.
                this.SendAnalyticsEvent("Hacer_giro", "Tap", "Ir a flexipagos - Continuar");
                productsPresenter.OnClickedMakeTurn();
            };
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

    }
}

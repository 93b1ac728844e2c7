/*
 * Binds each payment method Url to a card row with a radio button, a name and an icon fetched from
 * Image_url. OnBindViewHolder fills in the name at once and downloads the icon on a thread-pool
 * task, then posts the bitmap back to the view. Tapping the radio button passes the row's Url to
 * PaymentMethodPresenter.PrepareTotalAmountForPaymentMethods. The presenter pairs it with the
 * current cart id and hands both to the activity, which enables the pay button.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Data.models.Response.Payment_method.Retrieve;
using QuavaTia.Droid.Modules.Commons;
using System.Net;
using System.Threading.Tasks;

namespace QuavaTia.Droid.Modules.PublicZone.Payment.PaymentMethods.Adapter
{
    public class PaymentMethodRecyclerAdapter : RecyclerView.Adapter
    {
        GenericRecyclerListAdapter<Url> Mitems;
        PaymentMethodPresenter paymentMethodPresenter;
        Android.Content.Context context;

        /// <summary>
        /// Read on every call, so it follows the wrapped list's current size.
        /// </summary>
        public override int ItemCount => Mitems.Count;

        public PaymentMethodRecyclerAdapter(GenericRecyclerListAdapter<Url> Mitems, PaymentMethodPresenter paymentMethodPresenter)
        {
            this.Mitems = Mitems;
            context = Mitems.context;
            this.paymentMethodPresenter = paymentMethodPresenter;
            NotifyDataSetChanged();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.card_payment_method_item, parent, false);

            RadioButton mchkRadioButton = itemView.FindViewById<RadioButton>(Resource.Id.paymentRadioButton);
            ImageView mimgIcon = itemView.FindViewById<ImageView>(Resource.Id.paymentImageIcon);
            TextView mtxtPaymentMethodName = itemView.FindViewById<TextView>(Resource.Id.paymentNameTextView);

            var vh = new MyView(itemView) { mchkRadioButton = mchkRadioButton, mimgIcon = mimgIcon, mtxtPaymentMethodName = mtxtPaymentMethodName };
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var myHolder = holder as MyView;
            // The icon is downloaded in the background and set once it arrives, if the row
            // still shows the same item.
            string imageUrl = Mitems[position].Image_url;
            // Clears any icon left over from the item this recycled row showed before, so the row
            // stays blank until the new download completes.
            myHolder.mimgIcon.SetImageBitmap(null);
            // WebClient.DownloadData blocks, so the download runs off the UI thread.
            Task.Run(() =>
            {
                Bitmap Image = null;
                try
                {
                    // A failed download leaves Image null, and the posted callback then sets a
                    // null bitmap, so the icon stays blank.
                    Image = GetImageBitmapFromUrl(imageUrl);
                }
                catch (WebException)
                {
                }
                // Android views may only be touched on the UI thread, so the result is posted back
                // through the ImageView.
                myHolder.mimgIcon.Post(() =>
                {
                    if (myHolder.AdapterPosition == position)
                        myHolder.mimgIcon.SetImageBitmap(Image);
                });
            });
            myHolder.mtxtPaymentMethodName.Text = Mitems[position].Btn_name;

            // The handler reads Mitems[position] when tapped, using the position captured at bind
            // time.
            myHolder.mchkRadioButton.Click += delegate
            {
                paymentMethodPresenter.PrepareTotalAmountForPaymentMethods(Mitems[position]);
            };
        }

        /// <summary>
        /// Returns null when the response has no bytes, and BitmapFactory.DecodeByteArray also
        /// returns null for bytes it cannot decode. Network failures reach the caller as
        /// WebException.
        /// </summary>
        private Bitmap GetImageBitmapFromUrl(string url)
        {
            Bitmap imageBitmap = null;

            using (var webClient = new WebClient())
            {
                var imageBytes = webClient.DownloadData(url);
                if (imageBytes != null && imageBytes.Length > 0)
                {
                    imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                }
            }

            return imageBitmap;
        }

        /// <summary>
        /// Holds the views found in OnCreateViewHolder, so binding does not repeat the FindViewById
        /// lookups.
        /// </summary>
        public class MyView : RecyclerView.ViewHolder
        {
            public View mainview { get; set; }
            public RadioButton mchkRadioButton { get; set; }
            public ImageView mimgIcon { get; set; }
            public TextView mtxtPaymentMethodName { get; set; }
            public TextView mtxtPaymentMethodURL { get; set; }

            public MyView(View view) : base(view)
            {
                mainview = view;
            }
        }
    }
}

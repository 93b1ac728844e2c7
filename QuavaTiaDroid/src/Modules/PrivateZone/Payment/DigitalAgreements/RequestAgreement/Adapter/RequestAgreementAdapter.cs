using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements.RequestAgreement.Adapter
{
    /// <summary>
    /// Grid of instalment options. Each option is a button with its text; a tap reports the index
    /// to the view, and the selected option is drawn with the selected background.
    /// </summary>
    public class RequestAgreementAdapter : BaseAdapter
    {
        private readonly Context context;
        private readonly IRequestAgreementView view;
        private List<Buttons> buttons = new List<Buttons>();

        public RequestAgreementAdapter(Context context, IRequestAgreementView view)
        {
            this.context = context;
            this.view = view;
        }

        public void SetButtons(List<Buttons> buttonList)
        {
            buttons = buttonList;
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Marks the option at index as the chosen one; the others go back to not selected.
        /// </summary>
        public void UpdateItem(int index)
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                buttons[i].setBackground(i == index ? Resource.Drawable.button_effects_rounded_selected : Resource.Drawable.button_effects_rounded_not_selected);
            }
        }

        public override int Count => buttons.Count;

        public override Java.Lang.Object GetItem(int position) => buttons[position].getText();

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View itemView = LayoutInflater.From(context).Inflate(Resource.Layout.grid_item, parent, false);
            Button button = itemView.FindViewById<Button>(Resource.Id.gridItemButton);
            button.Text = buttons[position].getText();
            button.SetBackgroundResource(buttons[position].getBackground());
            button.Click += (sender, e) => view.OnQuotaSelected(position);
            return itemView;
        }
    }
}

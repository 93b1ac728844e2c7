// Stand-in for FR.Ganfra.Materialspinner.MaterialSpinner (the MaterialSpinner binding): a spinner
// with a floating hint and an error text. With a hint (app:ms_hint in the layout, or Hint), the hint
// is item 0 and the adapter's items follow: the spinner starts on the hint (SelectedItem is the
// hint text until the user picks an item), and positions (SetSelection, GetItemAtPosition,
// ItemSelected) count the hint, as in the library.
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace FR.Ganfra.Materialspinner
{
    public class MaterialSpinner : Spinner
    {
        string hint;
        HintAdapter hintAdapter;

        public MaterialSpinner(Context context) : base(context)
        {
        }

        public MaterialSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var table = Android.Host.Device.Resources;
            hint = table.ResolveText(attrs?.GetAttributeValue(null, "ms_hint"));
            FloatingLabelText = table.ResolveText(attrs?.GetAttributeValue(null, "ms_floatingLabelText")) ?? hint;
        }

        public string Hint
        {
            get => hint;
            set
            {
                hint = value;
                AdapterChanged();
            }
        }

        public string FloatingLabelText { get; set; }

        public string Error { get; set; }

        public override ISpinnerAdapter Adapter
        {
            get => base.Adapter;
            set
            {
                hintAdapter = value == null ? null : new HintAdapter(this, value);
                base.Adapter = value;
            }
        }

        internal override IAdapter RawAdapter => hint != null && hintAdapter != null ? hintAdapter : base.RawAdapter;

        // The library keeps its own padding for the label and the error line; the app's padding
        // goes on top of it.
        public void SetPaddingSafe(int left, int top, int right, int bottom)
        {
        }

        internal override void Describe(Android.Host.ViewInfo info)
        {
            base.Describe(info);
            if (!string.IsNullOrEmpty(Error)) info.Error = Error;
        }

        sealed class HintAdapter : BaseAdapter, ISpinnerAdapter
        {
            readonly MaterialSpinner owner;
            readonly ISpinnerAdapter inner;

            public HintAdapter(MaterialSpinner owner, ISpinnerAdapter inner)
            {
                this.owner = owner;
                this.inner = inner;
            }

            public override int Count => inner.Count + 1;

            public override Java.Lang.Object GetItem(int position) => position == 0 ? owner.hint : inner.GetItem(position - 1);

            public override long GetItemId(int position) => position == 0 ? -1 : inner.GetItemId(position - 1);

            public override View GetView(int position, View convertView, ViewGroup parent) =>
                position == 0 ? new TextView(owner.Context) { Text = owner.hint } : inner.GetView(position - 1, convertView, parent);

            public override View GetDropDownView(int position, View convertView, ViewGroup parent) =>
                position == 0 ? new TextView(owner.Context) { Text = owner.hint } : inner.GetDropDownView(position - 1, convertView, parent);
        }
    }
}

// Stand-in for Android.Widget.AutoCompleteTextView (Mono.Android): an edit field with a drop-down of
// suggestions from its adapter. While it has the focus and holds at least Threshold characters, the
// host sees the suggestions (an ArrayAdapter's items filtered by the text, as ArrayAdapter's filter
// does: the item or one of its words starts with the text) and picks one: the field takes its text,
// ItemClick is raised and the drop-down closes until the text changes.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class AutoCompleteTextView : EditText, Host.IPickable
    {
        // The text of the suggestion last picked: the drop-down stays closed until the text changes.
        string picked;

        public AutoCompleteTextView(Context context) : base(context)
        {
        }

        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public IListAdapter Adapter { get; set; }

        internal int Threshold { get; } = 2;

        public bool IsPopupShowing => IsFocused && Text.Length >= Threshold && Text != picked && Suggestions().Any();

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        // The adapter positions of the suggestions shown for the current text.
        List<int> Suggestions()
        {
            var positions = new List<int>();
            if (Adapter == null) return positions;
            var prefix = Text.ToLowerInvariant();
            for (var i = 0; i < Adapter.Count; i++)
            {
                var item = Adapter.GetItem(i)?.ToString() ?? string.Empty;
                var lower = item.ToLowerInvariant();
                if (!(Adapter is ArrayAdapter) || lower.StartsWith(prefix, StringComparison.Ordinal) || lower.Split(' ').Any(w => w.StartsWith(prefix, StringComparison.Ordinal))) positions.Add(i);
            }
            return positions;
        }

        IEnumerable<string> Host.IPickable.PickableItems() => IsPopupShowing ? Suggestions().Select(i => Adapter.GetItem(i)?.ToString()) : Enumerable.Empty<string>();

        Action Host.IPickable.PickAction(int position)
        {
            var adapterPosition = Suggestions()[position];
            return () =>
            {
                picked = Adapter.GetItem(adapterPosition)?.ToString();
                Text = picked;
                SetSelectionInternal(Text.Length, Text.Length);
                ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, null, adapterPosition, Adapter.GetItemId(adapterPosition)));
            };
        }

        internal override void Describe(Host.ViewInfo info)
        {
            base.Describe(info);
            if (IsPopupShowing) info.Items = ((Host.IPickable)this).PickableItems().ToList();
        }
    }
}

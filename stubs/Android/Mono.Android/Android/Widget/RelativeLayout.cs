// Stand-in for Android.Widget.RelativeLayout (Mono.Android).
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        internal override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        public new class LayoutParams : MarginLayoutParams
        {
            /// <summary>
            /// Rules are only stored: none can be read back or removed, unlike Android's GetRules
            /// and RemoveRule.
            /// </summary>
            readonly Dictionary<LayoutRules, int> rules = new Dictionary<LayoutRules, int>();

            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public void AddRule(LayoutRules verb) => rules[verb] = -1;

            public void AddRule(LayoutRules verb, int subject) => rules[verb] = subject;
        }
    }

    public enum LayoutRules
    {
        AlignParentTop = 10,
        AlignParentBottom = 12,
        CenterInParent = 13,
    }
}

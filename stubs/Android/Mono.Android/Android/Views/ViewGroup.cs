// Stand-in for Android.Views.ViewGroup (Mono.Android): a view holding child views, with the layout
// params the app reads and sets.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;

namespace Android.Views
{
    public class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int ChildCount => children.Count;

        IViewParent IViewParent.Parent => Parent;

        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public virtual void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index)
        {
            if (child.Parent != null) throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            if (child.LayoutParameters == null) child.LayoutParameters = GenerateDefaultLayoutParams();
            // An index past the end appends here; Android throws IndexOutOfBoundsException.
            if (index < 0 || index > children.Count) children.Add(child);
            else children.Insert(index, child);
            child.Parent = this;
        }

        public virtual void AddView(View child, LayoutParams @params)
        {
            child.LayoutParameters = @params;
            AddView(child, -1);
        }

        public virtual void RemoveView(View view)
        {
            if (children.Remove(view))
            {
                if (view.IsFocused || view.Root?.Focused is View f && IsInside(f, view)) view.Root?.SetFocus(null);
                view.Parent = null;
            }
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in children.ToArray()) RemoveView(child);
        }

        internal override IEnumerable<View> ChildViews => children;

        // Whether the child is on screen when the group is (a pager shows only its current page).
        internal virtual bool ShowsChild(View child) => true;

        /// <summary>
        /// Gives MarginLayoutParams here, where Android's ViewGroup gives plain LayoutParams.
        /// </summary>
        internal virtual LayoutParams GenerateDefaultLayoutParams() => new MarginLayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        static bool IsInside(View view, View ancestor)
        {
            for (var v = view; v != null; v = v.Parent as View)
                if (v == ancestor) return true;
            return false;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int FillParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public int LeftMargin { get; set; }

            public int TopMargin { get; set; }

            public int RightMargin { get; set; }

            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }
}

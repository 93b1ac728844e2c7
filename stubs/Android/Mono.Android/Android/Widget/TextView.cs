// Stand-in for Android.Widget.TextView (Mono.Android): text with its watchers and events. Setting
// Text and typing (the host types one character at a time) both raise BeforeTextChanged,
// TextChanged and AfterTextChanged and call the ITextWatchers, through the input filters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Host;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
    public class TextView : View
    {
        readonly List<ITextWatcher> watchers = new List<ITextWatcher>();
        IInputFilter[] filters = new IInputFilter[0];
        EventWatcher eventWatcher;
        string text = string.Empty;
        IOnEditorActionListener editorActionListener;

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public virtual string Text
        {
            get => text;
            set => Replace(0, text.Length, value ?? string.Empty, false);
        }

        public ICharSequence TextFormatted
        {
            get => new Java.Lang.String(text);
            set => Text = value?.ToString();
        }

        public virtual string Hint { get; set; }

        public string Error { get; set; }

        public InputTypes InputType { get; set; }

        public ImeAction ImeOptions { get; set; }

        public GravityFlags Gravity { get; set; }

        public float TextSize { get; set; } = 14;

        public Typeface Typeface { get; set; }

        public int CurrentTextColor { get; private set; }

        public IMovementMethod MovementMethod { get; set; }

        public int SelectionStart { get; private set; }

        public int SelectionEnd { get; private set; }

        /// <summary>
        /// Never null here; Android gives null when the text is not editable, as in a plain
        /// TextView.
        /// </summary>
        public IEditable EditableText => new Editable(this);

        public event EventHandler<TextChangedEventArgs> BeforeTextChanged
        {
            add => Events.Before += value;
            remove => Events.Before -= value;
        }

        public event EventHandler<TextChangedEventArgs> TextChanged
        {
            add => Events.On += value;
            remove => Events.On -= value;
        }

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged
        {
            add => Events.After += value;
            remove => Events.After -= value;
        }

        public event EventHandler<EditorActionEventArgs> EditorAction;

        public int Length() => text.Length;

        public void SetText(string text, BufferType type) => Text = text;

        public void SetText(ICharSequence text, BufferType type) => Text = text?.ToString();

        public void SetText(int resid) => Text = Context.GetString(resid);

        public void SetTextColor(Color color) => CurrentTextColor = color;

        /// <summary>
        /// Keeps only the list's default color; Android uses the color for the view's current
        /// state.
        /// </summary>
        public void SetTextColor(ColorStateList colors) => CurrentTextColor = colors?.DefaultColor ?? 0;

        /// <summary>
        /// The style is ignored here; Android derives a bold or italic face from it.
        /// </summary>
        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = tf;

        /// <summary>
        /// Does nothing here; Android shows or hides the cursor.
        /// </summary>
        public void SetCursorVisible(bool visible)
        {
        }

        /// <summary>
        /// A null array becomes no filters here; Android throws IllegalArgumentException.
        /// </summary>
        public void SetFilters(IInputFilter[] filters) => this.filters = filters ?? new IInputFilter[0];

        public IInputFilter[] GetFilters() => filters;

        public void AddTextChangedListener(ITextWatcher watcher) => watchers.Add(watcher);

        public void RemoveTextChangedListener(ITextWatcher watcher) => watchers.Remove(watcher);

        public void SetOnEditorActionListener(IOnEditorActionListener l) => editorActionListener = l;

        internal void SetSelectionInternal(int start, int end)
        {
            // Throws the .NET IndexOutOfRangeException, where Android throws Java's
            // IndexOutOfBoundsException.
            if (start < 0 || end > text.Length || start > end) throw new IndexOutOfRangeException($"setSelection({start}, {end}) out of bounds for length {text.Length}");
            SelectionStart = start;
            SelectionEnd = end;
        }

        EventWatcher Events
        {
            get
            {
                if (eventWatcher == null)
                {
                    eventWatcher = new EventWatcher(this);
                    watchers.Add(eventWatcher);
                }
                return eventWatcher;
            }
        }

        // The one edit path: replaces [start, end) with insert, as typing (cursor after the
        // insert) or as setText (cursor at the start).
        internal void Replace(int start, int end, string insert, bool typing)
        {
            var old = text;
            foreach (var filter in filters)
            {
                var kept = filter.FilterFormatted(new Java.Lang.String(insert), 0, insert.Length, new Spanned(old), start, end);
                if (kept != null) insert = kept.ToString();
            }
            var before = end - start;
            var after = insert.Length;
            var snapshot = watchers.ToArray();
            foreach (var w in snapshot) w.BeforeTextChanged(new Java.Lang.String(old), start, before, after);
            text = old.Substring(0, start) + insert + old.Substring(end);
            var cursor = typing ? start + after : 0;
            SelectionStart = SelectionEnd = cursor;
            foreach (var w in snapshot) w.OnTextChanged(new Java.Lang.String(text), start, before, after);
            foreach (var w in snapshot) w.AfterTextChanged(new Editable(this));
        }

        // The host types: each character goes in at the cursor.
        internal void Type(string typed)
        {
            foreach (var c in typed) Replace(SelectionStart, SelectionEnd, c.ToString(), true);
        }

        internal void ClearByUser()
        {
            if (text.Length > 0) Replace(0, text.Length, string.Empty, true);
        }

        internal bool PerformEditorAction(ImeAction action)
        {
            // Both the listener and the EditorAction event are called here; in Mono.Android
            // subscribing to the event sets the listener, so each replaces the other.
            var handled = editorActionListener?.OnEditorAction(this, action, null) ?? false;
            var args = new EditorActionEventArgs(handled, action, null);
            EditorAction?.Invoke(this, args);
            return args.Handled;
        }

        internal override void Describe(ViewInfo info)
        {
            info.Text = text;
            info.Hint = Hint;
            info.Error = Error;
            info.Password = (InputType & InputTypes.TextVariationPassword) == InputTypes.TextVariationPassword
                || (InputType & InputTypes.NumberVariationPassword) == InputTypes.NumberVariationPassword && (InputType & InputTypes.ClassNumber) != 0;
        }

        public enum BufferType
        {
            Normal = 0,
            Spannable = 1,
            Editable = 2,
        }

        public interface IOnEditorActionListener : IJavaObject
        {
            bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e);
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e)
            {
                Handled = handled;
                ActionId = actionId;
                Event = e;
            }

            public bool Handled { get; set; }

            public ImeAction ActionId { get; }

            public KeyEvent Event { get; }
        }

        sealed class EventWatcher : Java.Lang.Object, ITextWatcher
        {
            readonly TextView owner;

            public EventWatcher(TextView owner) => this.owner = owner;

            public EventHandler<TextChangedEventArgs> Before;
            public EventHandler<TextChangedEventArgs> On;
            public EventHandler<AfterTextChangedEventArgs> After;

            public void BeforeTextChanged(ICharSequence s, int start, int count, int after) => Before?.Invoke(owner, new TextChangedEventArgs(s, start, count, after));

            public void OnTextChanged(ICharSequence s, int start, int before, int count) => On?.Invoke(owner, new TextChangedEventArgs(s, start, before, count));

            public void AfterTextChanged(IEditable s) => After?.Invoke(owner, new AfterTextChangedEventArgs(s));
        }

        // The live text of the view, as Android hands it to AfterTextChanged.
        sealed class Editable : Java.Lang.Object, IEditable
        {
            readonly TextView owner;

            public Editable(TextView owner) => this.owner = owner;

            public char CharAt(int index) => owner.text[index];

            public int Length() => owner.text.Length;

            public ICharSequence SubSequenceFormatted(int start, int end) => new Java.Lang.String(owner.text.Substring(start, end - start));

            public override string ToString() => owner.text;

            public IEnumerator<char> GetEnumerator() => owner.text.GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }

        sealed class Spanned : Java.Lang.Object, ISpanned
        {
            readonly string value;

            public Spanned(string value) => this.value = value;

            public char CharAt(int index) => value[index];

            public int Length() => value.Length;

            public ICharSequence SubSequenceFormatted(int start, int end) => new Java.Lang.String(value.Substring(start, end - start));

            public override string ToString() => value;

            public IEnumerator<char> GetEnumerator() => value.GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }
    }
}

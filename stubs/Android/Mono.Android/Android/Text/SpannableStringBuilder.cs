// Stand-in for Android.Text.SpannableStringBuilder (Mono.Android): text with style spans. The stand-in
// device shows plain text; the spans are kept but draw nothing.
using System.Collections;
using System.Collections.Generic;
using Java.Lang;

namespace Android.Text
{
    public class SpannableStringBuilder : Java.Lang.Object, IEditable, ISpannable
    {
        readonly System.Text.StringBuilder text = new System.Text.StringBuilder();
        readonly List<(Java.Lang.Object What, int Start, int End, SpanTypes Flags)> spans = new List<(Java.Lang.Object, int, int, SpanTypes)>();

        public SpannableStringBuilder()
        {
        }

        public SpannableStringBuilder(string text) => this.text.Append(text ?? string.Empty);

        public SpannableStringBuilder(ICharSequence text) => this.text.Append(text?.ToString() ?? string.Empty);

        public char CharAt(int index) => text[index];

        public int Length() => text.Length;

        public ICharSequence SubSequenceFormatted(int start, int end) => new Java.Lang.String(text.ToString(start, end - start));

        public SpannableStringBuilder Append(string text)
        {
            // Inclusive-end spans don't grow here, as they do on Android.
            this.text.Append(text);
            return this;
        }

        public void SetSpan(Java.Lang.Object what, int start, int end, [Android.Runtime.GeneratedEnum] SpanTypes flags)
        {
            // System.IndexOutOfRangeException here; Android throws IndexOutOfBoundsException.
            if (start < 0 || end > text.Length || start > end)
                throw new System.IndexOutOfRangeException("setSpan (" + start + " ... " + end + ") ends beyond length " + text.Length);
            // Setting an object again adds a span; Android moves it.
            spans.Add((what, start, end, flags));
        }

        public override string ToString() => text.ToString();

        public IEnumerator<char> GetEnumerator() => text.ToString().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

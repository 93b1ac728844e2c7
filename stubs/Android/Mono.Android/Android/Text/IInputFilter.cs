// Stand-in for Android.Text.IInputFilter (Mono.Android).
using Java.Lang;

namespace Android.Text
{
    public interface IInputFilter : Android.Runtime.IJavaObject
    {
        ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }
}

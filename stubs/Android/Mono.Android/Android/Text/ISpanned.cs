// Stand-in for Android.Text.ISpanned (Mono.Android).
using Java.Lang;

namespace Android.Text
{
    public interface ISpanned : ICharSequence
    {
    }
}

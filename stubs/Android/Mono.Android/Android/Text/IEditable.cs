// Stand-in for Android.Text.IEditable (Mono.Android): the text of an EditText.
using Java.Lang;

namespace Android.Text
{
    public interface IEditable : ICharSequence
    {
    }
}

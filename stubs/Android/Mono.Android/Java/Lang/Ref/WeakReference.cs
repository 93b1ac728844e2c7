// Stand-in for Java.Lang.Ref.WeakReference (Mono.Android).
namespace Java.Lang.Ref
{
    public class WeakReference : Object
    {
    }
}

// Stand-in for Java.Text (Mono.Android): a placeholder. The app imports the namespace and uses nothing
// from it.
namespace Java.Text
{
    public abstract class Collator : Java.Lang.Object
    {
    }
}

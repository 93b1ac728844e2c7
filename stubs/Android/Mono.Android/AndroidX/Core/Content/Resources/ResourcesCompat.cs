// Stand-in for AndroidX.Core.Content.Resources (Xamarin.AndroidX.Core): a placeholder. The app imports
// the namespace and uses nothing from it.
namespace AndroidX.Core.Content.Resources
{
    public sealed class ResourcesCompat : Java.Lang.Object
    {
        ResourcesCompat()
        {
        }
    }
}

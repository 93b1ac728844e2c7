// Stand-in for AndroidX.AppCompat.App.AppCompatActivity (Xamarin.AndroidX.AppCompat).
namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
    }
}

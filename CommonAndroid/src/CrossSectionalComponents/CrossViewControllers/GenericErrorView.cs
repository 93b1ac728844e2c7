using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Common_Android.CrossSectionalComponents.CrossViewControllers
{
    /// <summary>
    /// Has no members.
    /// </summary>
    public class GenericErrorView
    {
               







    }
}

// Stand-in for Google.Android.Material.BottomSheet.BottomSheetDialog (Xamarin.Google.Android.Material):
// a dialog sliding up from the bottom; on the stand-in device, a dialog.
using Android.App;
using Android.Content;

namespace Google.Android.Material.BottomSheet
{
    public class BottomSheetDialog : Dialog
    {
        public BottomSheetDialog(Context context) : base(context)
        {
        }

        public BottomSheetDialog(Context context, int theme) : base(context, theme)
        {
        }
    }
}

// Stand-in for Google.Android.Material.BottomSheet.BottomSheetDialogFragment
// (Xamarin.Google.Android.Material).
using Android.App;
using Android.OS;
using AndroidX.Fragment.App;

namespace Google.Android.Material.BottomSheet
{
    public class BottomSheetDialogFragment : DialogFragment
    {
        public override Dialog OnCreateDialog(Bundle savedInstanceState) => new BottomSheetDialog(RequireContext(), Theme);
    }
}

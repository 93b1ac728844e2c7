// Stand-in for AndroidX.Fragment.App.FragmentActivity (Xamarin.AndroidX.Fragment): an activity with a
// fragment manager; its lifecycle and results reach its fragments.
using Android.App;
using Android.Content;

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : Activity
    {
        FragmentManager fragments;

        public FragmentManager SupportFragmentManager => fragments ?? (fragments = new FragmentManager(this));

        public override void OnBackPressed()
        {
            if (SupportFragmentManager.PopBackStackImmediate()) return;
            base.OnBackPressed();
        }

        // A fragment's request code travels in the low 16 bits, the fragment in the high ones.
        internal void StartActivityFromFragment(Fragment fragment, Intent intent, int requestCode)
        {
            var index = SupportFragmentManager.IndexOf(fragment);
            // Any bits of requestCode above the low 16 are dropped without a word here. AndroidX
            // throws IllegalArgumentException for such a code.
            StartActivityForResult(intent, ((index + 1) << 16) + (requestCode & 0xffff));
        }

        internal override void DispatchActivityResult(int requestCode, Result resultCode, Intent data)
        {
            var index = (requestCode >> 16) - 1;
            if (index >= 0)
            {
                SupportFragmentManager.FragmentAt(index)?.OnActivityResult(requestCode & 0xffff, (int)resultCode, data);
                return;
            }
            base.DispatchActivityResult(requestCode, resultCode, data);
        }

        internal override void DispatchCreated() => SupportFragmentManager.MoveTo(FragmentState.Created);

        internal override void DispatchStart() => SupportFragmentManager.MoveTo(FragmentState.Started);

        internal override void DispatchResume() => SupportFragmentManager.MoveTo(FragmentState.Resumed);

        internal override void DispatchPause() => SupportFragmentManager.MoveTo(FragmentState.Started);

        internal override void DispatchStop() => SupportFragmentManager.MoveTo(FragmentState.Created);

        internal override void DispatchDestroy() => SupportFragmentManager.MoveTo(FragmentState.Initializing);
    }
}

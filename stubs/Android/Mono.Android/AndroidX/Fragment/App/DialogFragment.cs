// Stand-in for AndroidX.Fragment.App.DialogFragment (Xamarin.AndroidX.Fragment): a fragment shown in
// its own dialog window.
using System;
using Android.App;
using Android.OS;
using Android.Views;

namespace AndroidX.Fragment.App
{
    /// <summary>
    /// SetStyle ignores its style argument and keeps only the theme. In AndroidX the style changes
    /// the dialog itself: StyleNoTitle, for example, drops the title.
    /// </summary>
    public class DialogFragment : Fragment
    {
        public const int StyleNormal = 0;
        public const int StyleNoTitle = 1;
        public const int StyleNoFrame = 2;
        public const int StyleNoInput = 3;

        bool cancelable = true;
        bool dismissing;

        public Dialog Dialog { get; private set; }

        public int Theme { get; private set; }

        public bool Cancelable
        {
            get => cancelable;
            set
            {
                cancelable = value;
                Dialog?.SetCancelable(value);
            }
        }

        public void SetStyle(int style, int theme) => Theme = theme;

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(RequireContext(), Theme);

        public virtual void Show(FragmentManager manager, string tag)
        {
            dismissing = false;
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public virtual void Dismiss()
        {
            if (dismissing) return;
            dismissing = true;
            Dialog?.Dismiss();
            Manager?.BeginTransaction().Remove(this).CommitAllowingStateLoss();
        }

        public virtual void DismissAllowingStateLoss() => Dismiss();

        internal override View PerformCreateView(ViewGroup container)
        {
            Dialog = OnCreateDialog(null);
            Dialog.SetCancelable(cancelable);
            Dialog.DismissEvent += OnDialogDismissed;
            var view = OnCreateView(LayoutInflater.From(Activity), null, null);
            View = view;
            if (view != null)
            {
                Dialog.SetContentView(view);
                OnViewCreated(view, null);
            }
            return view;
        }

        internal override void PerformStart()
        {
            base.PerformStart();
            Dialog?.Show();
        }

        internal override void PerformStop()
        {
            Dialog?.Hide();
            base.PerformStop();
        }

        internal override void PerformDestroyView()
        {
            base.PerformDestroyView();
            if (Dialog != null)
            {
                Dialog.DismissEvent -= OnDialogDismissed;
                Dialog.Dismiss();
                Dialog = null;
            }
        }

        void OnDialogDismissed(object sender, EventArgs e)
        {
            if (dismissing || Manager == null) return;
            dismissing = true;
            Manager.BeginTransaction().Remove(this).CommitAllowingStateLoss();
        }
    }
}

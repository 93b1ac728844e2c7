// Stand-in for AndroidX.Fragment.App.FragmentManager (Xamarin.AndroidX.Fragment): the fragments of an
// activity. Transactions run after the current UI work (or at once with CommitNow / the *Immediate
// calls), fragments follow the activity's lifecycle, and a back stack of transactions is undone by
// PopBackStack.
using System.Collections.Generic;
using System.Linq;
using Android.Views;

namespace AndroidX.Fragment.App
{
    public class FragmentManager : Java.Lang.Object
    {
        readonly FragmentActivity activity;
        // The fragment whose children these are (ChildFragmentManager), or null for the activity's.
        readonly Fragment host;
        readonly List<Fragment> active = new List<Fragment>();
        readonly List<Fragment> indexed = new List<Fragment>();
        readonly List<FragmentTransaction> backStack = new List<FragmentTransaction>();
        readonly List<FragmentTransaction> pending = new List<FragmentTransaction>();
        FragmentState state;
        bool executing;

        internal FragmentManager(FragmentActivity activity, Fragment host = null)
        {
            this.activity = activity;
            this.host = host;
        }

        public IList<Fragment> Fragments => active.ToList();

        public int BackStackEntryCount => backStack.Count;

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        /// <summary>
        /// A null tag matches the last added fragment that has no tag. AndroidX returns null for a
        /// null tag.
        /// </summary>
        public Fragment FindFragmentByTag(string tag) => active.LastOrDefault(f => f.Tag == tag);

        public Fragment FindFragmentById(int id) => active.LastOrDefault(f => f.Id == id);

        public bool ExecutePendingTransactions()
        {
            var any = pending.Count > 0;
            ExecutePending();
            return any;
        }

        public void PopBackStack() => Android.Host.Device.Loop.Post(() => PopBackStackImmediate());

        public bool PopBackStackImmediate()
        {
            ExecutePending();
            if (backStack.Count == 0) return false;
            var last = backStack[backStack.Count - 1];
            backStack.RemoveAt(backStack.Count - 1);
            last.Undo();
            return true;
        }

        internal void Enqueue(FragmentTransaction transaction)
        {
            pending.Add(transaction);
            if (pending.Count == 1) Android.Host.Device.Loop.Post(ExecutePending);
        }

        internal void ExecuteNow(FragmentTransaction transaction)
        {
            ExecutePending();
            Run(transaction);
        }

        void ExecutePending()
        {
            // A nested call returns here without running anything. AndroidX throws
            // IllegalStateException when transactions are executed while others are already
            // executing.
            if (executing) return;
            executing = true;
            try
            {
                while (pending.Count > 0)
                {
                    var next = pending[0];
                    pending.RemoveAt(0);
                    Run(next);
                }
            }
            finally
            {
                executing = false;
            }
        }

        void Run(FragmentTransaction transaction)
        {
            transaction.Do();
            if (transaction.OnBackStack) backStack.Add(transaction);
        }

        internal int IndexOf(Fragment fragment)
        {
            var index = indexed.IndexOf(fragment);
            if (index < 0)
            {
                indexed.Add(fragment);
                index = indexed.Count - 1;
            }
            return index;
        }

        internal Fragment FragmentAt(int index) => index < indexed.Count ? indexed[index] : null;

        // The activity's lifecycle reached this state; the fragments follow.
        internal void MoveTo(FragmentState target)
        {
            state = target;
            if (target >= FragmentState.Started) ExecutePending();
            foreach (var fragment in active.ToList()) Bring(fragment, target);
        }

        internal void Add(Fragment fragment, int containerId, string tag)
        {
            if (active.Contains(fragment)) throw new Java.Lang.IllegalStateException("Fragment already added: " + fragment);
            fragment.Manager = this;
            fragment.Activity = activity;
            fragment.Removing = false;
            fragment.Id = containerId;
            if (tag != null) fragment.Tag = tag;
            active.Add(fragment);
            IndexOf(fragment);
            Bring(fragment, state);
        }

        internal void Remove(Fragment fragment)
        {
            if (!active.Contains(fragment)) return;
            fragment.Removing = true;
            Bring(fragment, FragmentState.Initializing);
            active.Remove(fragment);
            fragment.Manager = null;
        }

        internal IEnumerable<Fragment> InContainer(int containerId) => active.Where(f => f.Id == containerId && containerId != 0).ToList();

        internal void SetHidden(Fragment fragment, bool hidden)
        {
            if (fragment.IsHidden == hidden) return;
            fragment.IsHidden = hidden;
            if (fragment.View != null) fragment.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
            fragment.OnHiddenChanged(hidden);
        }

        internal void SetDetached(Fragment fragment, bool detached)
        {
            if (fragment.IsDetached == detached) return;
            fragment.IsDetached = detached;
            Bring(fragment, state);
        }

        void Bring(Fragment f, FragmentState target)
        {
            if (f.IsDetached && target > FragmentState.Created) target = FragmentState.Created;
            while (f.State < target)
            {
                switch (f.State)
                {
                    case FragmentState.Initializing:
                        f.PerformCreate();
                        f.State = FragmentState.Created;
                        f.Children?.MoveTo(f.State);
                        break;
                    case FragmentState.Created:
                        if (f.View == null) CreateView(f);
                        f.PerformStart();
                        f.State = FragmentState.Started;
                        f.Children?.MoveTo(f.State);
                        break;
                    case FragmentState.Started:
                        f.OnResume();
                        f.State = FragmentState.Resumed;
                        f.Children?.MoveTo(f.State);
                        break;
                }
            }
            while (f.State > target || (f.IsDetached && f.View != null))
            {
                switch (f.State)
                {
                    case FragmentState.Resumed:
                        f.Children?.MoveTo(FragmentState.Started);
                        f.OnPause();
                        f.State = FragmentState.Started;
                        break;
                    case FragmentState.Started:
                        f.Children?.MoveTo(FragmentState.Created);
                        f.PerformStop();
                        f.State = FragmentState.Created;
                        break;
                    case FragmentState.Created:
                        if (f.View != null || f is DialogFragment) DestroyView(f);
                        if (target == FragmentState.Initializing)
                        {
                            f.Children?.MoveTo(FragmentState.Initializing);
                            f.PerformDestroy();
                            f.State = FragmentState.Initializing;
                        }
                        break;
                }
                if (f.State == FragmentState.Created && target == FragmentState.Created && f.View == null) break;
            }
        }

        void CreateView(Fragment f)
        {
            var container = f.Id != 0 ? (host != null ? host.View?.FindViewById(f.Id) : activity.FindViewById(f.Id)) as ViewGroup : null;
            if (f.Id != 0 && container == null && !(f is DialogFragment))
                throw new Java.Lang.IllegalArgumentException("No view found for id " + Android.Host.Device.Resources.Describe(f.Id) + " for fragment " + f);
            var view = f.PerformCreateView(container);
            if (view != null && container != null)
            {
                container.AddView(view);
                if (f.IsHidden) view.Visibility = ViewStates.Gone;
            }
        }

        void DestroyView(Fragment f)
        {
            f.PerformDestroyView();
            if (f.View?.Parent is ViewGroup parent) parent.RemoveView(f.View);
            f.View = null;
        }
    }
}

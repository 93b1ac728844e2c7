// Stand-in for AndroidX.Fragment.App.FragmentTransaction (Xamarin.AndroidX.Fragment): a set of
// fragment operations, run on Commit and undone when popped from the back stack.
using System;
using System.Collections.Generic;
using System.Linq;

namespace AndroidX.Fragment.App
{
    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<Op> ops = new List<Op>();
        bool committed;

        internal FragmentTransaction(FragmentManager manager) => this.manager = manager;

        internal bool OnBackStack { get; private set; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Step(OpKind.Add, fragment, containerViewId, null);

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Step(OpKind.Add, fragment, containerViewId, tag);

        public FragmentTransaction Add(Fragment fragment, string tag) => Step(OpKind.Add, fragment, 0, tag);

        /// <summary>
        /// A container id of 0 is accepted here and only adds the fragment. AndroidX's Replace
        /// throws IllegalArgumentException for a zero containerViewId.
        /// </summary>
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Step(OpKind.Replace, fragment, containerViewId, null);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Step(OpKind.Replace, fragment, containerViewId, tag);

        public FragmentTransaction Remove(Fragment fragment) => Step(OpKind.Remove, fragment, 0, null);

        public FragmentTransaction Show(Fragment fragment) => Step(OpKind.Show, fragment, 0, null);

        public FragmentTransaction Hide(Fragment fragment) => Step(OpKind.Hide, fragment, 0, null);

        public FragmentTransaction Detach(Fragment fragment) => Step(OpKind.Detach, fragment, 0, null);

        public FragmentTransaction Attach(Fragment fragment) => Step(OpKind.Attach, fragment, 0, null);

        /// <summary>
        /// The name is not kept here. In AndroidX it names the back stack entry, which PopBackStack
        /// can target.
        /// </summary>
        public FragmentTransaction AddToBackStack(string name)
        {
            OnBackStack = true;
            return this;
        }

        /// <summary>
        /// The animations are ignored here. AndroidX stores them and runs them as fragments enter
        /// and leave.
        /// </summary>
        public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;

        public int Commit()
        {
            // There is no saved-state check here. AndroidX's Commit throws IllegalStateException
            // once the activity has saved its state, and only CommitAllowingStateLoss skips that
            // check.
            MarkCommitted();
            manager.Enqueue(this);
            return OnBackStack ? manager.BackStackEntryCount : -1;
        }

        public int CommitAllowingStateLoss() => Commit();

        public void CommitNow()
        {
            // A transaction marked with AddToBackStack still runs here and goes onto the back
            // stack. AndroidX's CommitNow throws IllegalStateException for such a transaction.
            MarkCommitted();
            manager.ExecuteNow(this);
        }

        public void CommitNowAllowingStateLoss() => CommitNow();

        void MarkCommitted()
        {
            if (committed) throw new Java.Lang.IllegalStateException("commit already called");
            committed = true;
        }

        FragmentTransaction Step(OpKind kind, Fragment fragment, int container, string tag)
        {
            if (fragment == null) throw new ArgumentNullException(nameof(fragment));
            ops.Add(new Op { Kind = kind, Fragment = fragment, Container = container, Tag = tag });
            return this;
        }

        internal void Do()
        {
            foreach (var op in ops)
            {
                switch (op.Kind)
                {
                    case OpKind.Add:
                        manager.Add(op.Fragment, op.Container, op.Tag);
                        break;
                    case OpKind.Replace:
                        op.Replaced = manager.InContainer(op.Container).Where(f => f != op.Fragment).ToList();
                        foreach (var old in op.Replaced) manager.Remove(old);
                        manager.Add(op.Fragment, op.Container, op.Tag);
                        break;
                    case OpKind.Remove:
                        op.Container = op.Fragment.Id;
                        manager.Remove(op.Fragment);
                        break;
                    case OpKind.Show:
                        manager.SetHidden(op.Fragment, false);
                        break;
                    case OpKind.Hide:
                        manager.SetHidden(op.Fragment, true);
                        break;
                    case OpKind.Detach:
                        manager.SetDetached(op.Fragment, true);
                        break;
                    case OpKind.Attach:
                        manager.SetDetached(op.Fragment, false);
                        break;
                }
            }
        }

        internal void Undo()
        {
            foreach (var op in Enumerable.Reverse(ops))
            {
                switch (op.Kind)
                {
                    case OpKind.Add:
                        manager.Remove(op.Fragment);
                        break;
                    case OpKind.Replace:
                        manager.Remove(op.Fragment);
                        foreach (var old in op.Replaced) manager.Add(old, op.Container, old.Tag);
                        break;
                    case OpKind.Remove:
                        manager.Add(op.Fragment, op.Container, op.Fragment.Tag);
                        break;
                    case OpKind.Show:
                        manager.SetHidden(op.Fragment, true);
                        break;
                    case OpKind.Hide:
                        manager.SetHidden(op.Fragment, false);
                        break;
                    case OpKind.Detach:
                        manager.SetDetached(op.Fragment, false);
                        break;
                    case OpKind.Attach:
                        manager.SetDetached(op.Fragment, true);
                        break;
                }
            }
        }

        enum OpKind
        {
            Add,
            Replace,
            Remove,
            Show,
            Hide,
            Detach,
            Attach,
        }

        sealed class Op
        {
            public OpKind Kind;
            public Fragment Fragment;
            public int Container;
            public string Tag;
            public List<Fragment> Replaced = new List<Fragment>();
        }
    }
}

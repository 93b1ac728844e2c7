// Stand-in for Android.Runtime.JavaList and JavaList<T> (Mono.Android): a java.util.ArrayList seen
// as a .NET list.
using System.Collections;
using System.Collections.Generic;

namespace Android.Runtime
{
    public class JavaList : Java.Lang.Object, IList
    {
        /// <summary>
        /// Items live only in this managed list; unlike Mono.Android, no java.util.ArrayList backs
        /// the collection.
        /// </summary>
        internal readonly List<object> Items = new List<object>();

        public JavaList()
        {
        }

        public JavaList(IEnumerable items)
        {
            foreach (var item in items) Items.Add(item);
        }

        public int Count => Items.Count;

        public bool IsFixedSize => false;

        public bool IsReadOnly => false;

        public bool IsSynchronized => false;

        public object SyncRoot => this;

        object IList.this[int index]
        {
            get => Items[index];
            set => Items[index] = value;
        }

        public int Size() => Items.Count;

        public int Add(object item)
        {
            Items.Add(item);
            return Items.Count - 1;
        }

        public void Clear() => Items.Clear();

        public bool Contains(object item) => Items.Contains(item);

        public int IndexOf(object item) => Items.IndexOf(item);

        public void Insert(int index, object item) => Items.Insert(index, item);

        public void Remove(object item) => Items.Remove(item);

        public void RemoveAt(int index) => Items.RemoveAt(index);

        public void CopyTo(System.Array array, int index) => ((ICollection)Items).CopyTo(array, index);

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class JavaList<T> : JavaList, IList<T>
    {
        public JavaList()
        {
        }

        public JavaList(IEnumerable<T> items) : base(items)
        {
        }

        public T this[int index]
        {
            get => (T)Items[index];
            set => Items[index] = value;
        }

        public void Add(T item) => Items.Add(item);

        public bool Contains(T item) => Items.Contains(item);

        public int IndexOf(T item) => Items.IndexOf(item);

        public void Insert(int index, T item) => Items.Insert(index, item);

        public bool Remove(T item) => Items.Remove(item);

        public void CopyTo(T[] array, int arrayIndex)
        {
            for (var i = 0; i < Items.Count; i++) array[arrayIndex + i] = (T)Items[i];
        }

        public new IEnumerator<T> GetEnumerator()
        {
            foreach (var item in Items) yield return (T)item;
        }
    }
}

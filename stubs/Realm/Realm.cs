// Stand-in for the Realm object store (the Realm .NET package is not served here): a small
// working replacement that keeps the objects in memory, with only the members the app calls.
// Objects added to a Realm stay unmanaged (IsManaged is false), so the woven models keep
// using their own backing fields, and queries return the very objects that were added.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Realms
{
    public class RealmConfiguration
    {
        public string DatabasePath { get; }

        public RealmConfiguration(string path = null) => DatabasePath = path ?? "default.realm";
    }

    public class Realm : IDisposable
    {
        static readonly Dictionary<string, Realm> Opened = new Dictionary<string, Realm>();
        readonly List<RealmObjectBase> objects = new List<RealmObjectBase>();

        public static Realm GetInstance(RealmConfiguration config = null)
        {
            var path = (config ?? new RealmConfiguration()).DatabasePath;
            lock (Opened)
            {
                if (!Opened.TryGetValue(path, out var realm))
                    Opened[path] = realm = new Realm();
                return realm;
            }
        }

        public IQueryable<T> All<T>() where T : RealmObjectBase
        {
            // Returns a copy taken at call time, unlike Realm, whose results are live and show
            // later writes.
            lock (objects) return objects.OfType<T>().ToList().AsQueryable();
        }

        /// <summary>
        /// The update flag and primary keys are ignored and no write transaction is needed, unlike
        /// Realm, which throws outside a write and, without update, on a duplicate key.
        /// </summary>
        public T Add<T>(T obj, bool update = false) where T : RealmObjectBase
        {
            lock (objects)
            {
                if (!objects.Contains(obj)) objects.Add(obj);
            }
            obj.Realm = this;
            return obj;
        }

        public void Remove(RealmObjectBase obj)
        {
            lock (objects) objects.Remove(obj);
        }

        public void RemoveAll<T>() where T : RealmObjectBase
        {
            lock (objects) objects.RemoveAll(o => o is T);
        }

        public void RemoveAll()
        {
            lock (objects) objects.Clear();
        }

        /// <summary>
        /// The action simply runs, with no transaction, unlike Realm, which commits the changes
        /// made in it.
        /// </summary>
        public void Write(Action action) => action();

        public Transaction BeginWrite() => new Transaction();

        public void Dispose() { }
    }

    /// <summary>
    /// Commit and Rollback do nothing, so a rollback undoes nothing in this stub, unlike Realm.
    /// </summary>
    public class Transaction : IDisposable
    {
        public void Commit() { }

        public void Rollback() { }

        public void Dispose() { }
    }

    public interface IRealmObjectBase
    {
        Realm Realm { get; }
        bool IsManaged { get; }
    }

    public abstract class ManagedAccessor { }

    public abstract class RealmObjectBase : IRealmObjectBase, INotifyPropertyChanged
    {
        readonly Dictionary<string, RealmValue> values = new Dictionary<string, RealmValue>();

        public event PropertyChangedEventHandler PropertyChanged;

        public Realm Realm { get; internal set; }

        public bool IsManaged => false;

        protected RealmValue GetValue(string propertyName) =>
            values.TryGetValue(propertyName, out var v) ? v : RealmValue.Null;

        protected void SetValue(string propertyName, RealmValue value) => values[propertyName] = value;

        protected IList<T> GetListValue<T>(string propertyName)
        {
            if (!values.TryGetValue(propertyName, out var v) || !(v.Value is IList<T> list))
                values[propertyName] = new RealmValue(list = new List<T>());
            return list;
        }

        protected void RaisePropertyChanged(string propertyName) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public abstract class RealmObject : RealmObjectBase { }

    public readonly struct RealmValue
    {
        public static readonly RealmValue Null = new RealmValue(null);

        internal object Value { get; }

        internal RealmValue(object value) => Value = value;

        public static implicit operator RealmValue(string value) => new RealmValue(value);
        public static implicit operator RealmValue(float value) => new RealmValue(value);
        public static implicit operator RealmValue(RealmObjectBase value) => new RealmValue(value);
        public static explicit operator string(RealmValue value) => (string)value.Value;
        public static explicit operator float(RealmValue value) => value.Value == null ? 0f : (float)value.Value;
        public static explicit operator RealmObjectBase(RealmValue value) => (RealmObjectBase)value.Value;
    }

    public static class CollectionExtensions
    {
        public static void PopulateCollection<T>(this IList<T> source, IList<T> target, bool update, bool skipDefaults)
        {
            if (source == null || ReferenceEquals(source, target)) return;
            foreach (var item in source) target.Add(item);
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;

        public PreserveAttribute() { }

        public PreserveAttribute(bool allMembers, bool conditional)
        {
            AllMembers = allMembers;
            Conditional = conditional;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WovenAttribute : Attribute
    {
        public WovenAttribute(Type helperType) => HelperType = helperType;

        public Type HelperType { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class WovenPropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IgnoredAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PrimaryKeyAttribute : Attribute { }
}

namespace Realms.Weaving
{
    public interface IRealmObjectHelper
    {
        IRealmObjectBase CreateInstance();
        ManagedAccessor CreateAccessor();
        void CopyToRealm(IRealmObjectBase instance, bool update, bool skipDefaults);
        bool TryGetPrimaryKeyValue(IRealmObjectBase instance, out RealmValue value);
    }
}

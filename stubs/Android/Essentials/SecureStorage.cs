// Stand-in for Xamarin.Essentials.SecureStorage on the device: kept in memory for the app's run.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        static readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        public static Task SetAsync(string key, string value)
        {
            lock (Values) Values[key] = value;
            return Task.CompletedTask;
        }

        public static Task<string> GetAsync(string key)
        {
            lock (Values) return Task.FromResult(Values.TryGetValue(key, out var value) ? value : null);
        }
    }
}

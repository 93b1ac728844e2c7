// Stand-in for the FirebaseDatabase.net client (not served here): reads a node through the
// Realtime Database REST form, GET {base}{path}.json, and returns its children.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Firebase.Database
{
    public class FirebaseObject<T>
    {
        public FirebaseObject(string key, T obj)
        {
            Key = key;
            Object = obj;
        }

        public string Key { get; }
        public T Object { get; }
    }

    public class FirebaseClient
    {
        static readonly HttpClient Http = new HttpClient();

        public FirebaseClient(string baseUrl) => BaseUrl = baseUrl.TrimEnd('/') + "/";

        public string BaseUrl { get; }

        public Query.ChildQuery Child(string resourceName) => new Query.ChildQuery(this, resourceName);

        internal async Task<IReadOnlyCollection<FirebaseObject<T>>> GetChildrenAsync<T>(string path)
        {
            var json = await Http.GetStringAsync(BaseUrl + path + ".json").ConfigureAwait(false);
            var node = string.IsNullOrWhiteSpace(json) ? null : JToken.Parse(json) as JObject;
            if (node == null) return Array.Empty<FirebaseObject<T>>();
            return node.Properties().Select(p => new FirebaseObject<T>(p.Name, p.Value.ToObject<T>())).ToList();
        }
    }
}

namespace Firebase.Database.Query
{
    public class ChildQuery
    {
        readonly FirebaseClient client;
        readonly string path;

        internal ChildQuery(FirebaseClient client, string path)
        {
            this.client = client;
            this.path = path;
        }

        public ChildQuery Child(string resourceName) => new ChildQuery(client, path + "/" + resourceName);

        public Task<IReadOnlyCollection<FirebaseObject<T>>> OnceAsync<T>() => client.GetChildrenAsync<T>(path);
    }
}

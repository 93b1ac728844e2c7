// Stand-in for Android.Net.Uri (Mono.Android), on System.Uri.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;
        readonly System.Uri uri;

        Uri(string text)
        {
            this.text = text;
            System.Uri.TryCreate(text, UriKind.Absolute, out uri);
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        /// <summary>
        /// Android's Uri.encode leaves ! ' ( ) * unescaped; EscapeDataString escapes them.
        /// </summary>
        public static string Encode(string s) => s == null ? null : System.Uri.EscapeDataString(s);

        public string Scheme => uri?.Scheme ?? (text.Contains(":") ? text.Substring(0, text.IndexOf(':')) : null);

        public string Host => uri != null && uri.Host.Length > 0 ? uri.Host : null;

        public int Port => uri == null || uri.IsDefaultPort ? -1 : uri.Port;

        /// <summary>
        /// A relative string has no System.Uri, so null here; Android's Uri still returns its path.
        /// </summary>
        public string Path => uri == null ? null : uri.IsFile ? uri.LocalPath : uri.AbsolutePath;

        public ICollection<string> QueryParameterNames => Query().Select(p => p.Key).Distinct().ToList();

        public string GetQueryParameter(string key) => Query().Where(p => p.Key == key).Select(p => p.Value).FirstOrDefault();

        IEnumerable<KeyValuePair<string, string>> Query()
        {
            var query = uri?.Query ?? string.Empty;
            foreach (var part in query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var eq = part.IndexOf('=');
                var key = System.Uri.UnescapeDataString(eq < 0 ? part : part.Substring(0, eq));
                var value = eq < 0 ? string.Empty : System.Uri.UnescapeDataString(part.Substring(eq + 1).Replace('+', ' '));
                yield return new KeyValuePair<string, string>(key, value);
            }
        }

        public override string ToString() => text;
    }
}

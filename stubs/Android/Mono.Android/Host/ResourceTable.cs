// Part of the stand-in device (not an Android API): the app's resources. Ids and their names come
// from the app's generated Resource class (reflection over its nested Id/Layout/String/... classes);
// the libraries' Resource classes get the app's values, as ResourceIdManager does on Android; values
// (strings, colors, arrays, ...) come from Resources/values/*.xml and layouts from
// Resources/layout/NAME.xml, the app's folder first, then the libraries' folders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

namespace Android.Host
{
    internal sealed class ResourceTable
    {
        public static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        readonly Dictionary<string, Dictionary<string, int>> ids = new Dictionary<string, Dictionary<string, int>>();
        readonly Dictionary<int, (string Kind, string Name)> names = new Dictionary<int, (string, string)>();
        readonly Dictionary<(string Kind, string Name), XElement> values = new Dictionary<(string, string), XElement>();
        readonly List<string> folders = new List<string>();
        /// <summary>
        /// Ids made here are handed out at run time, counting up from 0x7f7f0000 in the order names
        /// are first asked for or read from values files; on Android every resource id is fixed
        /// when the app is built.
        /// </summary>
        int nextFreeId = 0x7f7f0000;

        public ResourceTable(Assembly app, IEnumerable<string> resourceFolders)
        {
            RegisterFramework();
            foreach (var type in app.GetTypes().Where(IsResourceClass))
                ReadResourceClass(type, false);
            foreach (var assembly in Referenced(app))
                foreach (var type in SafeTypes(assembly).Where(IsResourceClass))
                    ReadResourceClass(type, true);
            foreach (var folder in resourceFolders.Where(f => f != null))
                folders.Add(folder);
            // Library values first, so that the app's own values override them.
            foreach (var folder in Enumerable.Reverse(folders))
                ReadValues(Path.Combine(folder, "values"));
        }

        public IReadOnlyList<string> Folders => folders;

        public int IdOf(string kind, string name, bool create)
        {
            name = Normalize(name);
            if (ids.TryGetValue(kind, out var byName) && byName.TryGetValue(name, out var id)) return id;
            if (!create) return 0;
            id = nextFreeId++;
            Register(kind, name, id);
            return id;
        }

        public string NameOf(int id) => names.TryGetValue(id, out var entry) ? entry.Name : null;

        public string KindOf(int id) => names.TryGetValue(id, out var entry) ? entry.Kind : null;

        public string Describe(int id) => names.TryGetValue(id, out var e) ? $"{e.Kind}/{e.Name}" : "0x" + id.ToString("x8");

        // "@string/x", "@+id/y", "@android:id/z" -> id (0 if the reference is unknown).
        public int Reference(string value, bool create = false)
        {
            if (string.IsNullOrEmpty(value) || value[0] != '@') return 0;
            var body = value.Substring(1).TrimStart('+');
            var framework = body.StartsWith("android:", StringComparison.Ordinal);
            if (framework) body = body.Substring("android:".Length);
            var slash = body.IndexOf('/');
            if (slash < 0) return 0;
            var kind = body.Substring(0, slash);
            var name = body.Substring(slash + 1);
            return IdOf(kind, framework ? "android:" + name : name, create);
        }

        public string LayoutFile(int layoutId)
        {
            var name = KindOf(layoutId) == "layout" ? NameOf(layoutId) : null;
            if (name == null) throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + layoutId.ToString("x") + " is not a layout");
            foreach (var folder in folders)
            {
                // Likewise only the plain layout folder is searched, never layout-land or any
                // other qualified one that Android would choose by configuration.
                var path = Path.Combine(folder, "layout", name + ".xml");
                if (File.Exists(path)) return path;
            }
            return null;
        }

        public string LayoutName(int layoutId) => NameOf(layoutId);

        public string GetString(int id)
        {
            var element = Value("string", id);
            return element == null ? null : Text(element);
        }

        public string[] GetStringArray(int id)
        {
            var element = Value("array", id);
            return element?.Elements("item").Select(Text).ToArray();
        }

        public int GetColor(int id)
        {
            var element = Value("color", id);
            if (element == null) throw NotFound("Color", id);
            return ParseColor(ResolveValue(element.Value.Trim(), "color"));
        }

        public int GetInteger(int id)
        {
            var element = Value("integer", id);
            if (element == null) throw NotFound("Integer", id);
            return int.Parse(ResolveValue(element.Value.Trim(), "integer"), CultureInfo.InvariantCulture);
        }

        // A layout attribute's text: "@string/x" resolved, a literal unescaped.
        public string ResolveText(string value)
        {
            if (value == null) return null;
            if (value.StartsWith("@string/", StringComparison.Ordinal) || value.StartsWith("@android:string/", StringComparison.Ordinal))
            {
                var id = Reference(value);
                var text = id == 0 ? null : GetString(id);
                if (text == null) throw new Android.Content.Res.Resources.NotFoundException("String resource " + value + " not found");
                return text;
            }
            return Unescape(value);
        }

        public Android.Content.Res.Resources.NotFoundException NotFound(string what, int id) =>
            new Android.Content.Res.Resources.NotFoundException(what + " resource ID #0x" + id.ToString("x") + " (" + Describe(id) + ") not found");

        XElement Value(string kind, int id)
        {
            if (!names.TryGetValue(id, out var entry) || entry.Kind != kind) throw NotFound(Title(kind), id);
            values.TryGetValue((kind, entry.Name), out var element);
            if (element == null) throw NotFound(Title(kind), id);
            return element;
        }

        static string Title(string kind) => char.ToUpperInvariant(kind[0]) + kind.Substring(1);

        string Text(XElement element)
        {
            var raw = string.Concat(element.Nodes().Select(n => n is XText t ? t.Value : (n as XElement)?.Value));
            if (raw.StartsWith("@string/", StringComparison.Ordinal)) return ResolveText(raw.Trim());
            return Unescape(raw);
        }

        string ResolveValue(string value, string kind)
        {
            for (var depth = 0; depth < 10 && value.StartsWith("@", StringComparison.Ordinal); depth++)
            {
                var id = Reference(value);
                if (id == 0 || !names.TryGetValue(id, out var entry) || !values.TryGetValue((entry.Kind, entry.Name), out var element))
                    throw new Android.Content.Res.Resources.NotFoundException(kind + " resource " + value + " not found");
                value = element.Value.Trim();
            }
            return value;
        }

        // Android's string escapes: \n \t \' \" \\ \@ \?, and unquoted runs of white space become one.
        static string Unescape(string raw)
        {
            var sb = new StringBuilder();
            var quoted = false;
            var lastSpace = false;
            for (var i = 0; i < raw.Length; i++)
            {
                var c = raw[i];
                if (c == '\\' && i + 1 < raw.Length)
                {
                    var n = raw[++i];
                    sb.Append(n == 'n' ? '\n' : n == 't' ? '\t' : n == 'u' && i + 4 < raw.Length ? (char)Convert.ToInt32(raw.Substring(i + 1, 4), 16) : n);
                    if (n == 'u' && i + 4 < raw.Length) i += 4;
                    lastSpace = false;
                }
                else if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (!quoted && char.IsWhiteSpace(c))
                {
                    if (!lastSpace) sb.Append(' ');
                    lastSpace = true;
                }
                else
                {
                    sb.Append(c);
                    lastSpace = false;
                }
            }
            return sb.ToString().Trim(' ');
        }

        public static int ParseColor(string text)
        {
            var hex = text.Trim().TrimStart('#');
            if (hex.Length == 3 || hex.Length == 4) hex = string.Concat(hex.Select(c => new string(c, 2)));
            var value = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            if (hex.Length == 6) value |= 0xff000000;
            return unchecked((int)value);
        }

        void ReadValues(string folder)
        {
            if (!Directory.Exists(folder)) return;
            foreach (var file in Directory.GetFiles(folder, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
            {
                var root = XDocument.Load(file).Root;
                if (root == null) continue;
                foreach (var element in root.Elements())
                {
                    var name = (string)element.Attribute("name");
                    if (name == null) continue;
                    var tag = element.Name.LocalName;
                    var kind = tag == "string-array" || tag == "integer-array" ? "array"
                        : tag == "item" ? ((string)element.Attribute("type") ?? "item")
                        : tag == "declare-styleable" ? null : tag;
                    if (kind == null) continue;
                    values[(kind, Normalize(name))] = element;
                    IdOf(kind, name, true);
                }
            }
        }

        void ReadResourceClass(Type resource, bool library)
        {
            foreach (var nested in resource.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
            {
                var kind = KindName(nested.Name);
                if (kind == null) continue;
                foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (field.FieldType != typeof(int)) continue;
                    if (!library || field.IsLiteral)
                    {
                        var id = (int)field.GetValue(null);
                        if (!(ids.TryGetValue(kind, out var known) && known.ContainsKey(Normalize(field.Name)))) Register(kind, field.Name, id);
                    }
                    else if (!field.IsInitOnly)
                    {
                        field.SetValue(null, IdOf(kind, field.Name, true));
                    }
                }
            }
        }

        void Register(string kind, string name, int id)
        {
            name = Normalize(name);
            if (!ids.TryGetValue(kind, out var byName)) ids[kind] = byName = new Dictionary<string, int>();
            byName[name] = id;
            if (!names.ContainsKey(id)) names[id] = (kind, name);
        }

        void RegisterFramework()
        {
            foreach (var nested in typeof(Android.Resource).GetNestedTypes())
            {
                var kind = KindName(nested.Name);
                foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral))
                    Register(kind, "android:" + JavaName(field.Name), (int)field.GetValue(null));
            }
        }

        // Message -> message, SimpleSpinnerItem -> simple_spinner_item, SimpleDropDownItem1Line -> simple_dropdown_item_1line.
        static string JavaName(string name)
        {
            var known = new Dictionary<string, string>
            {
                ["SimpleDropDownItem1Line"] = "simple_dropdown_item_1line",
                ["SimpleListItem1"] = "simple_list_item_1",
                ["Text1"] = "text1",
                ["Button1"] = "button1",
                ["Button2"] = "button2",
                ["Button3"] = "button3",
            };
            if (known.TryGetValue(name, out var java)) return java;
            var sb = new StringBuilder();
            for (var i = 0; i < name.Length; i++)
            {
                if (char.IsUpper(name[i]) && i > 0) sb.Append('_');
                sb.Append(char.ToLowerInvariant(name[i]));
            }
            return sb.ToString();
        }

        static string KindName(string nested)
        {
            switch (nested)
            {
                case "Styleable": return null;
                case "Dimension": return "dimen";
                case "Boolean": return "bool";
                case "Animation": return "anim";
                case "Attribute": return "attr";
                default: return nested.ToLowerInvariant();
            }
        }

        static string Normalize(string name) => name.Replace('.', '_').Replace('-', '_');

        // An Android Resource class: Resource with nested Id / Layout / String / ... classes.
        static bool IsResourceClass(Type type) => type.Name == "Resource" && !type.IsNested && type != typeof(Android.Resource)
            && type.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic).Any(n => n.Name == "Id" || n.Name == "Layout" || n.Name == "String" || n.Name == "Styleable");

        static IEnumerable<Assembly> Referenced(Assembly app)
        {
            var seen = new HashSet<string> { app.GetName().Name };
            var pending = new Queue<Assembly>(new[] { app });
            while (pending.Count > 0)
            {
                foreach (var name in pending.Dequeue().GetReferencedAssemblies())
                {
                    if (!seen.Add(name.Name) || name.Name.StartsWith("System", StringComparison.Ordinal) || name.Name.StartsWith("Microsoft", StringComparison.Ordinal)) continue;
                    Assembly loaded;
                    try
                    {
                        loaded = Assembly.Load(name);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    pending.Enqueue(loaded);
                    yield return loaded;
                }
            }
        }

        internal static IEnumerable<Type> SafeTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
        }

        internal static IEnumerable<Assembly> AppAssemblies(Assembly app) => new[] { app }.Concat(Referenced(app));
    }
}

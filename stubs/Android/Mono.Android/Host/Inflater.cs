// Part of the stand-in device (not an Android API): builds views from Resources/layout/NAME.xml.
// A tag names a view class (TextView, androidx.cardview.widget.CardView, a project view by its .NET
// or Java name); android:id="@+id/x" gives the view the id of Resource.Id.x; android:text / hint come
// from the values (@string/x) or the literal; visibility, enabled, checked, inputType and maxLength are
// applied; <include> and <merge> work as on Android.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
    internal static class Inflater
    {
        static readonly XNamespace Ns = ResourceTable.AndroidNs;
        static Dictionary<string, Type> viewTypes;

        public static View Inflate(Context context, int layoutId, ViewGroup root, bool attachToRoot)
        {
            var table = Device.Resources;
            XElement element;
            var builtIn = BuiltIn(layoutId);
            if (builtIn != null)
            {
                element = builtIn;
            }
            else
            {
                var file = table.LayoutFile(layoutId);
                if (file == null) throw new InflateException("Layout file layout/" + table.LayoutName(layoutId) + ".xml not found in " + string.Join(", ", table.Folders));
                element = XDocument.Load(file, LoadOptions.SetLineInfo | LoadOptions.SetBaseUri).Root;
            }
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot) throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                foreach (var child in element.Elements()) AddChild(context, child, root);
                return root;
            }
            var view = Build(context, element, root);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        static void AddChild(Context context, XElement element, ViewGroup parent)
        {
            switch (element.Name.LocalName)
            {
                case "include":
                    // Only id and visibility carry over from <include>. Android also lets its
                    // layout_* attributes override the included root's.
                    var layout = (string)element.Attribute("layout");
                    var included = Inflate(context, Device.Resources.Reference(layout), parent, false);
                    var id = (string)element.Attribute(Ns + "id");
                    if (id != null) included.Id = Device.Resources.Reference(id, true);
                    var visibility = (string)element.Attribute(Ns + "visibility");
                    if (visibility != null) included.Visibility = ParseVisibility(visibility);
                    parent.AddView(included);
                    break;
                // These do nothing here. On Android <requestFocus> gives the parent focus and
                // <tag> sets a keyed tag on it.
                case "requestFocus":
                case "tag":
                    break;
                default:
                    parent.AddView(Build(context, element, parent));
                    break;
            }
        }

        static View Build(Context context, XElement element, ViewGroup parent)
        {
            var type = ViewType(element);
            var attrs = new AttributeSet(element);
            View view;
            try
            {
                var withAttrs = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context), typeof(IAttributeSet) }, null);
                // Falls back to a (Context) constructor. Android's inflater requires the (Context,
                // AttributeSet) one.
                view = withAttrs != null
                    ? (View)withAttrs.Invoke(new object[] { context, attrs })
                    : (View)Activator.CreateInstance(type, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { context }, null);
            }
            catch (TargetInvocationException ex)
            {
                throw new InflateException(Where(element) + ": Error inflating class " + element.Name.LocalName + ": " + ex.InnerException?.Message, ex.InnerException);
            }
            Apply(view, element);
            view.LayoutParameters = LayoutParams(parent, element);
            if (view is ViewGroup group)
                foreach (var child in element.Elements()) AddChild(context, child, group);
            return view;
        }

        static void Apply(View view, XElement e)
        {
            var table = Device.Resources;
            string A(string name) => (string)e.Attribute(Ns + name);
            var id = A("id");
            if (id != null) view.Id = table.Reference(id, true);
            var visibility = A("visibility");
            if (visibility != null) view.Visibility = ParseVisibility(visibility);
            if (A("enabled") == "false") view.Enabled = false;
            if (A("clickable") != null) view.Clickable = A("clickable") == "true";
            if (A("focusable") != null) view.Focusable = A("focusable") == "true";
            if (A("tag") != null) view.Tag = table.ResolveText(A("tag"));
            if (view is TextView text)
            {
                var maxLength = A("maxLength");
                if (maxLength != null) text.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(int.Parse(maxLength, CultureInfo.InvariantCulture)) });
                if (A("inputType") != null) text.InputType = ParseInputType(A("inputType"));
                if (A("password") == "true") text.InputType |= InputTypes.ClassText | InputTypes.TextVariationPassword;
                if (A("hint") != null) text.Hint = table.ResolveText(A("hint"));
                if (A("text") != null) text.Text = table.ResolveText(A("text"));
            }
            if (view is CompoundButton compound && A("checked") == "true") compound.Checked = true;
            if (view is ImageView image && A("src") != null) image.ImageResource = table.Reference(A("src"), true);
            if (view is Spinner spinner && A("entries") != null)
                spinner.Adapter = ArrayAdapter.CreateFromResource(view.Context, table.Reference(A("entries")), Android.Resource.Layout.SimpleSpinnerItem);
            if (view is LinearLayout linear && A("orientation") == "vertical") linear.Orientation = Orientation.Vertical;
            if (view is Google.Android.Material.TextField.TextInputLayout til && A("hint") != null) til.Hint = table.ResolveText(A("hint"));
        }

        static ViewGroup.LayoutParams LayoutParams(ViewGroup parent, XElement e)
        {
            // Only width and height are read. Android also applies margins, weight and the other
            // layout_* attributes.
            var width = Dimension((string)e.Attribute(Ns + "layout_width"));
            var height = Dimension((string)e.Attribute(Ns + "layout_height"));
            switch (parent)
            {
                case LinearLayout _:
                    return new LinearLayout.LayoutParams(width, height);
                case RelativeLayout _:
                    return new RelativeLayout.LayoutParams(width, height);
                case FrameLayout _:
                    return new FrameLayout.LayoutParams(width, height);
                default:
                    return new ViewGroup.MarginLayoutParams(width, height);
            }
        }

        static int Dimension(string value)
        {
            if (value == null || value == "wrap_content") return ViewGroup.LayoutParams.WrapContent;
            if (value == "match_parent" || value == "fill_parent") return ViewGroup.LayoutParams.MatchParent;
            // Units are dropped with no density scaling, so 16dp gives 16 pixels. Android scales
            // dp and sp.
            var digits = new string(value.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            return digits.Length == 0 ? ViewGroup.LayoutParams.WrapContent : (int)double.Parse(digits, CultureInfo.InvariantCulture);
        }

        static ViewStates ParseVisibility(string value) => value == "gone" ? ViewStates.Gone : value == "invisible" ? ViewStates.Invisible : ViewStates.Visible;

        static InputTypes ParseInputType(string value)
        {
            var result = InputTypes.Null;
            foreach (var part in value.Split('|').Select(p => p.Trim()))
            {
                switch (part)
                {
                    case "text": result |= InputTypes.ClassText; break;
                    case "textPassword": result |= InputTypes.ClassText | InputTypes.TextVariationPassword; break;
                    case "textVisiblePassword": result |= InputTypes.ClassText | InputTypes.TextVariationVisiblePassword; break;
                    case "textEmailAddress": result |= InputTypes.ClassText | InputTypes.TextVariationEmailAddress; break;
                    case "number": result |= InputTypes.ClassNumber; break;
                    case "numberPassword": result |= InputTypes.ClassNumber | InputTypes.NumberVariationPassword; break;
                    case "phone": result |= InputTypes.ClassPhone; break;
                    // Unlisted names, such as textMultiLine, give plain text here. Android sets
                    // each one's own flags.
                    default: result |= InputTypes.ClassText; break;
                }
            }
            return result;
        }

        static Type ViewType(XElement element)
        {
            var tag = element.Name.LocalName;
            if (tag == "view") tag = (string)element.Attribute("class");
            var map = ViewTypes();
            // Tags match without regard to case here. Android's class names are case-sensitive.
            var key = tag.ToLowerInvariant();
            if (map.TryGetValue(key, out var type)) return type;
            if (key.StartsWith("com.", StringComparison.Ordinal) && map.TryGetValue(key.Substring(4), out type)) return type;
            // Play services classes (com.google.android.gms.*) are bound in Android.Gms.*.
            if (key.StartsWith("com.google.android.gms.", StringComparison.Ordinal) && map.TryGetValue(key.Substring("com.google.".Length), out type)) return type;
            throw new InflateException(Where(element) + ": Error inflating class " + tag + " (no such view class on the stand-in device)");
        }

        static Dictionary<string, Type> ViewTypes()
        {
            if (viewTypes != null) return viewTypes;
            var map = new Dictionary<string, Type>();
            foreach (var assembly in ResourceTable.AppAssemblies(Device.AppAssembly).Concat(new[] { typeof(View).Assembly }).Distinct())
            {
                foreach (var type in ResourceTable.SafeTypes(assembly))
                {
                    if (type.IsAbstract || !typeof(View).IsAssignableFrom(type) || type.IsGenericTypeDefinition) continue;
                    map[type.FullName.Replace('+', '.').ToLowerInvariant()] = type;
                    if (type.Namespace == "Android.Widget" || type.Namespace == "Android.Views" || type.Namespace == "Android.Webkit")
                        map[type.Name.ToLowerInvariant()] = type;
                }
            }
            return viewTypes = map;
        }

        internal static void Reset() => viewTypes = null;

        static string Where(XElement element) => element is System.Xml.IXmlLineInfo info && info.HasLineInfo()
            ? (element.Document?.BaseUri ?? "layout") + " line " + info.LineNumber
            : "layout";

        // The framework's own list-item layouts: one TextView with the id android:text1.
        static XElement BuiltIn(int layoutId)
        {
            switch (layoutId)
            {
                case Android.Resource.Layout.SimpleSpinnerItem:
                case Android.Resource.Layout.SimpleSpinnerDropDownItem:
                case Android.Resource.Layout.SimpleDropDownItem1Line:
                case Android.Resource.Layout.SimpleListItem1:
                    return new XElement("TextView", new XAttribute(Ns + "id", "@android:id/text1"));
                default:
                    return null;
            }
        }

        sealed class AttributeSet : Java.Lang.Object, IAttributeSet
        {
            readonly XAttribute[] attributes;

            public AttributeSet(XElement element) => attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToArray();

            public int AttributeCount => attributes.Length;

            public string GetAttributeName(int index) => attributes[index].Name.LocalName;

            public string GetAttributeValue(int index) => attributes[index].Value;

            public string GetAttributeValue(string namespaceUri, string name) =>
                attributes.FirstOrDefault(a => a.Name.LocalName == name && (namespaceUri == null || a.Name.NamespaceName == namespaceUri))?.Value;
        }
    }
}

// Stand-in for Android.Content.Res.Resources (Mono.Android): the app's resources, read from its
// Resources folder by the stand-in device (Android.Host.ResourceTable).
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal Resources()
        {
        }

        static ResourceTable Table => Device.Resources;

        public string GetString(int id) => Table.GetString(id);

        public string GetString(int id, params Java.Lang.Object[] formatArgs) => JavaFormat.Format(Table.GetString(id), formatArgs);

        public string[] GetStringArray(int id) => Table.GetStringArray(id);

        public Color GetColor(int id) => new Color(Table.GetColor(id));

        public ColorStateList GetColorStateList(int id) => new ColorStateList(Table.GetColor(id));

        /// <summary>
        /// Makes a drawable for any id without looking it up, where Android throws
        /// NotFoundException for an unknown id.
        /// </summary>
        public Drawable GetDrawable(int id) => new Drawable(id);

        public Drawable GetDrawable(int id, Theme theme) => new Drawable(id);

        /// <summary>
        /// The theme is ignored here; Android uses it to resolve themed color attributes.
        /// </summary>
        public Color GetColor(int id, Theme theme) => GetColor(id);

        public int GetInteger(int id) => Table.GetInteger(id);

        public sealed class Theme : Java.Lang.Object
        {
        }

        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }
}

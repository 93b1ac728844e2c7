/*
 * Serves the app's typefaces from bundled font assets through one shared instance. SetActivity
 * must run before any font property is read, because each getter loads its file from the stored
 * activity's assets, and a null activity throws. The instance and the activity both live in static
 * fields, so every caller uses the last activity passed in. Nothing is cached: each read loads the
 * asset again.
 */
using Android.App;
using Android.Graphics;

namespace Common_Android.CrossSectionalComponents.CrossComponents
{
    public class TypographyEvvanix
    {
        static TypographyEvvanix instance;
        private static Activity _activity;

        public static TypographyEvvanix Intance 
        { 
            get
            {
                if (instance == null)
                {
                    instance = new TypographyEvvanix();
                    
                }

                return instance;
            } 
        }

        /// <summary>
        /// Replaces the activity for every caller, since _activity is static.
        /// </summary>
        public void SetActivity(Activity activity)
        {
            _activity = activity;
            
        }

        public Typeface UniversalFontRegular
        {
            get { return Typeface.CreateFromAsset(_activity.Assets, "fonts/universalregular.ttf"); }
        }

        public Typeface UniversalFontBold
        {
            get { return Typeface.CreateFromAsset(_activity.Assets, "fonts/universalbold.ttf"); }
        }

        public Typeface AvenirFontBlack
        {
            get { return Typeface.CreateFromAsset(_activity.Assets, "fonts/avenir_black.ttf"); }
        }

        public Typeface AvenirFontMedium
        {
            get { return Typeface.CreateFromAsset(_activity.Assets, "fonts/avenir_medium.ttf"); }
        }

        public Typeface AvenirFontBook
        {
            get { return Typeface.CreateFromAsset(_activity.Assets, "fonts/avenir_book.ttf"); }
        }

        public Typeface AvenirFontHeavy
        {
            get { return Typeface.CreateFromAsset(_activity.Assets, "fonts/avenir_heavy.ttf"); }
        }

        public Typeface AvenirFontRoman
        {
            get { return Typeface.CreateFromAsset(_activity.Assets, "fonts/avenir_roman.ttf"); }
        }
    }
}

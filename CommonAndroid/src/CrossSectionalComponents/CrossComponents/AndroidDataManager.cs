/*
 * Keeps app-wide static handles to two loading dialogs and the bottom navigation bar, so any
 * screen can reach them; nothing here sets them.
 */
using Android.App;
using Google.Android.Material.BottomNavigation;

namespace Common_Android.CrossSectionalComponents.CrossComponents
{
    public class AndroidDataManager
    {
        public static Dialog LoadingCustomDialog { 
            get; 
            set; }

        public static Dialog LoadingWhiteCustomDialog { get; set; }

        public static BottomNavigationView Navigation { get; set; }
    }
}

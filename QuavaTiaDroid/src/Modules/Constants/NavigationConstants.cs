namespace QuavaTia.Droid.Modules.Constants
{
    /// <summary>
    /// Navigation state shared by the screens.
    /// </summary>
    public class NavigationConstants
    {
        /// <summary>
        /// The zone the user is in, "PUBLIC_ZONE" once the public home opens. Static, so it stays
        /// set after the screen that set it is gone.
        /// </summary>
        public static string ACTIVE_ZONE;
    }
}

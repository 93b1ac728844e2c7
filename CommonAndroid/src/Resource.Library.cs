#pragma warning disable 1591
// The library's resource ids, as the Android build would generate them from CommonAndroid/Resources.
// They are fields, not constants: at start the device gives them the app's values, as
// ResourceIdManager.UpdateIdValues does on Android.

namespace Common_Android
{
    public partial class Resource
    {
        public partial class Color
        {
            public static int colorPrimary = 2131034112;
        }

        public partial class Id
        {
            /// <summary>
            /// The ids here rise by one in the alphabetical order of their names, so the buttons
            /// come before the labels.
            /// </summary>
            public static int btnAcceptActionDismiss = 2131230720;
            public static int btnAceptar = 2131230721;
            public static int btnAceptarError = 2131230722;
            public static int btnAceptarWarning = 2131230723;
            public static int btnActivateNotConnection = 2131230724;
            public static int btnCancelarWarning = 2131230725;
            public static int lblMessageActionDismiss = 2131230726;
            public static int lblMessageError = 2131230727;
            public static int lblMessageSuccess = 2131230728;
            public static int lblMessageWarning = 2131230729;
            public static int lblTitleActionDismiss = 2131230730;
        }

        public partial class Layout
        {
            /// <summary>
            /// Layouts also rise by one in name order, and the _br layout comes right after its
            /// base name.
            /// </summary>
            public static int dialog_generic_error = 2131361792;
            public static int dialog_generic_notconnection = 2131361793;
            public static int dialog_generic_success = 2131361794;
            public static int dialog_generic_warning = 2131361795;
            public static int dialog_message_actiondismiss = 2131361796;
            public static int dialog_message_actiondismiss_br = 2131361797;
        }

        public partial class Style
        {
            public static int MyThemeTranslucent = 2131492864;
            public static int MyThemeTranslucentMessage = 2131492865;
        }
    }
}
#pragma warning restore 1591

// Stand-in for Android.Resource (Mono.Android): the framework resources the app names, with their
// values on Android.
namespace Android
{
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Button1 = 16908313;
            public const int Button2 = 16908314;
            public const int Button3 = 16908315;
            public const int Message = 16908299;
            public const int Text1 = 16908308;
            public const int Title = 16908310;
        }

        public sealed class Layout
        {
            public const int SimpleDropDownItem1Line = 17367050;
            public const int SimpleListItem1 = 17367043;
            public const int SimpleSpinnerDropDownItem = 17367049;
            public const int SimpleSpinnerItem = 17367048;
        }

        public sealed class Style
        {
            public const int ThemeTranslucentNoTitleBar = 16973839;
        }
    }
}

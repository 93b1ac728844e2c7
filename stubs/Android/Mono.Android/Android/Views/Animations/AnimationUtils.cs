// Stand-in for Android.Views.Animations.AnimationUtils (Mono.Android).
using Android.Content;

namespace Android.Views.Animations
{
    public static class AnimationUtils
    {
        /// <summary>
        /// id ignored; Android throws on unknown ids.
        /// </summary>
        public static Animation LoadAnimation(Context context, int id) => new Animation();
    }
}

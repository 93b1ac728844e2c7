// Stand-in for Android.Content.ContextWrapper (Mono.Android).
namespace Android.Content
{
    public class ContextWrapper : Context
    {
        public Context BaseContext => this;
    }
}

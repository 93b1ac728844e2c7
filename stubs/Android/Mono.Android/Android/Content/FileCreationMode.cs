// Stand-in for Android.Content.FileCreationMode (Mono.Android).
namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0,
        Append = 32768,
    }
}

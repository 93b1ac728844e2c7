// Stand-in for Plugin.Fingerprint.Abstractions.AuthenticationRequestConfiguration (the Fingerprint
// plugin): what the fingerprint prompt says.
namespace Plugin.Fingerprint.Abstractions
{
    public class AuthenticationRequestConfiguration
    {
        public AuthenticationRequestConfiguration(string title, string reason)
        {
            Title = title;
            Reason = reason;
        }

        public string Title { get; }

        public string Reason { get; }

        public string CancelTitle { get; set; }
    }
}

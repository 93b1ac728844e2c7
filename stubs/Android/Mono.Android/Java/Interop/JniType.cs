// Stand-in for Java.Interop.JniType (Java.Interop).
namespace Java.Interop
{
    public sealed class JniType
    {
        public JniType(string name) => Name = name;

        public string Name { get; }

        /// <summary>
        /// PeerReference is always default here, whereas Java.Interop's holds the class it looked
        /// up.
        /// </summary>
        public JniObjectReference PeerReference => default;
    }
}

/// <summary>
/// Native callback shape for a void, argument-free Java method: JNI environment plus one object
/// handle.
/// </summary>
internal delegate void _JniMarshal_PP_V (
	global::System.IntPtr jnienv,
	global::System.IntPtr klass);

namespace Bussiness.CrossCutting.CrossComponent
{
    /// <summary>
    /// Platform-independent counterpart of Common_Android's TransverseUtilitiesAndroid, imported
    /// with "using static" next to it. The validators the screens call all live on the Android
    /// class, so nothing is declared here.
    /// </summary>
    public static class TransverseUtilities
    {
    }
}

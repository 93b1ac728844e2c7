// Stand-in for Android.Graphics.Matrix (Mono.Android): a transform; the stand-in keeps only the
// rotation, which decides whether a bitmap made with it turns on its side.
namespace Android.Graphics
{
    public class Matrix : Java.Lang.Object
    {
        float degrees;

        internal int QuarterTurns => (int)System.Math.Round(degrees / 90f) % 4;

        public bool PostRotate(float degrees)
        {
            this.degrees += degrees;
            return true;
        }
    }
}

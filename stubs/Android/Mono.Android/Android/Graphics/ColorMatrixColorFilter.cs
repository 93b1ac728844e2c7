// Stand-in for Android.Graphics.ColorMatrixColorFilter (Mono.Android).
namespace Android.Graphics
{
    public class ColorMatrixColorFilter : ColorFilter
    {
        /// <summary>
        /// This stub keeps the matrix itself, so a later SetSaturation on it still shows through;
        /// Android copies the matrix values when the filter is made.
        /// </summary>
        public ColorMatrixColorFilter(ColorMatrix matrix) => Matrix = matrix;

        internal ColorMatrix Matrix { get; }
    }
}

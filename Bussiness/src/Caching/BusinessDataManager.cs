/*
 * Holds the process-wide country, origin system and language read when request headers are built.
 */
namespace Bussiness.Caching
{
    internal class BusinessDataManager
    {

        internal static string country { get; set; }
        internal static string originSystem { get; set; }
        internal static string language { get; set; }



    }
}

/*
 * Named integer codes for ServiceResponse.StatusCode: success zero, failure minus one.
 */
namespace Data.services.Result
{
    public static class ResponseStatusCode
    {
        public const int OK = 0;
        public const int Fail = -1;
    }
}

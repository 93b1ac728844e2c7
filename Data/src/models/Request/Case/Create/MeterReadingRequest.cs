/*
 * Wraps a MeterReadingBody together with the common Header.
 */
namespace Data.models.Request.Case.Create
{
    public class MeterReadingRequest
    {
        public Header Header { get; set; }
        public MeterReadingBody Body { get; set; }
    }
}

/*
 * Describes one place and its time window: place, city, address and start and end dates as
 * strings, with numeric latitude and longitude.
 */
namespace Data.models.Response.Maps
{
    public class BlackouSchedule
    {
        public string place { get; set; }
        public string city { get; set; }
        public string address { get; set; }
        public string startDate { get; set; }
        public string endDate { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }
    }
}

/*
 * Models a response as a Body of ten string properties and its own header type holding only
 * IdPeticion, rather than the shared Header used by most other responses.
 */
namespace Data.models.Response.Emergency.Retrieve
{
    public class DeadlineLackLightResponse
    {
        public DeadlineLackLightResponseBody Body { get; set; }
        public DeadlineLackLightResponseHeader Header { get; set; }
    }

    public class DeadlineLackLightResponseBody
    {
        /// <summary>
        /// Dates and times are separate strings with no parsing here, so any format check or
        /// combination into a date value happens wherever they are read.
        /// </summary>
        public string DateETR { get; set; }
        public string EndDateDP { get; set; }
        public string EndTime { get; set; }
        public string Interruption { get; set; }
        public string ScheduleShutdown { get; set; }
        public string StartDateDP { get; set; }
        public string StartTime { get; set; }
        public string TimeETR { get; set; }
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
    }

    public class DeadlineLackLightResponseHeader
    {
        public string IdPeticion { get; set; }
    }
}

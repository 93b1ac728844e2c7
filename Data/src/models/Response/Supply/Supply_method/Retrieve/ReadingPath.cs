/*
 * Groups six string properties (Indicative, Node, Zone, Cycle, Group and Correlative) with no
 * logic of their own.
 */
namespace Data.models.Response.Supply.Supply_method.Retrieve
{
    public class ReadingPath
    {
        public string Indicative { get; set; }
        public string Node { get; set; }
        public string Zone { get; set; }
        public string Cycle { get; set; }
        public string Group { get; set; }
        public string Correlative { get; set; }
    }
}

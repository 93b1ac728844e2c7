namespace QuavaTia.Droid.Modules.Commons
{
    /// <summary>
    /// Reason and sub-reason codes of a case, as the case services expect them.
    /// </summary>
    public class Reason
    {
        public string type { get; set; }
        public string subType { get; set; }

        public Reason(string type, string subType)
        {
            this.type = type;
            this.subType = subType;
        }
    }
}

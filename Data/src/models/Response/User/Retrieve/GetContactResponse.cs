namespace Data.models.Response.User.Retrieve
{
    /// <summary>
    /// Contact lookup reply; the delegate keeps it when Body.result is "000".
    /// </summary>
    public class GetContactResponse
    {
        public GetContactBody Body { get; set; }
    }

    public class GetContactBody
    {
        public string result { get; set; }
    }
}

/*
 * Pairs a personal identifier string with the country string it belongs to.
 */
namespace Data.models.Response.User.Create
{
    public class PersonalId
    {
        public string personalId { get; set; }
        public string personalIdCountry { get; set; }
    }
}

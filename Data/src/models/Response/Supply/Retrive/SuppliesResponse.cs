/*
 * Wraps a supplies result body together with its header, and both stay null until assigned.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Data.models.Response.Supply.Retrive
{
	public class SuppliesResponse
	{
        public SuppliesBody Body { get; set; }
				
		public Header Header { get; set; }

		public SuppliesResponse()
		{
		}
	}
}

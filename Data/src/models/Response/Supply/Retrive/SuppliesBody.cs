/*
 * Carries the result of a supplies lookup: a result code, its description, and the supplies list,
 * which stays null unless set.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Xml.Serialization;
using Data.models.Home;

namespace Data.models.Response.Supply.Retrive
{
	public class SuppliesBody
	{
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }

        public List<ListaSuministro> ListaSuministro { get; set; }
	}
}

/*
 * Models a response whose body carries the CodigoResultado and DescripcionResultado pair plus a
 * list of ListadoEmergencias entries, each a flat set of nine string properties. As in
 * DeadlineLackLight.cs, the header is its own type holding only IdPeticion, not the shared Header.
 */
using Data.MVP.ViewModels;
using System.Collections.Generic;

namespace Data.models.Response.Emergency.Retrieve
{
    public class EmergenciesResponseBody
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        /// <summary>
        /// The list starts null, not empty, on a new instance, so code that reads it must check for
        /// null before iterating.
        /// </summary>
        public List<ListadoEmergencias> ListadoEmergencias { get; set; }
    }

    public class ListadoEmergencias
    {
        public string Protocolo { get; set; }
        public string Motivo { get; set; }
        public string Estado { get; set; }
        public string NumeroCliente { get; set; }
        public string Nome { get; set; }
        public string Apellidos { get; set; }
        public string EstimativaNormalizacao { get; set; }
        public string ClosedDate { get; set; }
        public string SubMotivo { get; set; }
    }

    public class EmergenciesResponse
    {
        public EmergenciesResponseBody Body { get; set; }
        public EmergenciesResponseHeader Header { get; set; }
    }

    public class EmergenciesResponseHeader
    {
        public string IdPeticion { get; set; }
    }
}

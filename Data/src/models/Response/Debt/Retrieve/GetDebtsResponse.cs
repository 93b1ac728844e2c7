/*
 * Models a debts response as a header holding a request Guid plus a body. The body carries the
 * result, address, client number, supply status, due date, amounts owed and a list of collection
 * charges.
 */
using System;
using System.Collections.Generic;

namespace Data.models.Response.Debt.Retrieve
{
    public class GetDebtsECResponse
    {
        public Body Body { get; set; }
        public _Header Header { get; set; }
    }

    public class Body
    {
        /// <summary>
        /// CodigoResultado is a long here, while the other debt responses use string result codes,
        /// so code that checks results across responses cannot compare them the same way.
        /// </summary>
        public long CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public string Direccion { get; set; }
        public long NumeroCliente { get; set; }
        public List<EncargosDeCobranza> EncargosDeCobranza { get; set; }
        /// <summary>
        /// Numeric, while DeudaMes and DeudaTotalTeldeTor stay strings.
        /// </summary>
        public double DeudaAnterior { get; set; }
        public string DeudaMes { get; set; }
        public string DeudaTotalTeldeTor { get; set; }
        public string EstadoSuministro { get; set; }
        public string FechaVencimiento { get; set; }
    }

    public class EncargosDeCobranza
    {
        /// <summary>
        /// Monto and TotalPagar are kept as text while NumeroDocumento is numeric, so totals must
        /// be parsed before any arithmetic.
        /// </summary>
        public string Concepto { get; set; }
        public string FechaEmision { get; set; }
        public string FechaVencimiento { get; set; }
        public string Monto { get; set; }
        public long NumeroDocumento { get; set; }
        public string TotalPagar { get; set; }
    }

    public class _Header
    {
        public Guid IdPeticion { get; set; }
    }
}

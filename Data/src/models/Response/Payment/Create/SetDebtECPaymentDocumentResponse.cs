/*
 * Declares this namespace's shared Body and Header types; Body adds a barcode to the result code
 * and description.
 */
using System;

namespace Data.models.Response.Payment.Create
{
    public class SetDebtECPaymentDocumentResponse
    {
        public Body Body { get; set; }
        public Header Header { get; set; }
    }

    public class Body
    {
        public string CodigoResultado { get; set; }
        public string DescripcionResultado { get; set; }
        public string CodigoDeBarra { get; set; }
    }

    public class Header
    {
        /// <summary>
        /// This is a non-nullable Guid that stays Guid.Empty when unassigned.
        /// </summary>
        public Guid IdPeticion { get; set; }
    }
}

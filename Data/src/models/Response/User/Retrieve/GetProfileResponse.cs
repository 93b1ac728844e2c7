/*
 * GetProfileResponse pairs a Header with a GetProfileBody. The body carries a profile's name
 * parts, contact data, identity document, result code, registration days and consent flags.
 * GetProfileBody derives from RealmObject, so Realm can store it, and its one method,
 * GetCompleteName, joins the name parts into a single display string.
 */
using Newtonsoft.Json;
using Realms;
using System.Text;

namespace Data.models.Response.User.Retrieve
{
    public class GetProfileResponse
    {
        public Header Header { get; set; }
        public GetProfileBody Body { get; set; }
    }

    /// <summary>
    /// Realm maps each public auto-property of this RealmObject subclass to a stored field, so
    /// adding, renaming or retyping a property changes what Realm stores.
    /// </summary>
    public class GetProfileBody : RealmObject
    {
        public string Nombre { get; set; }
        public string SegundoNombre { get; set; }
        public string ApellidoMaterno { get; set; }
        public string ApellidoPaterno { get; set; }
        public string CodigoResultado { get; set; }
        public string Email { get; set; }
        public string EmailSecundario { get; set; }
        public string IdCliente { get; set; }
        public string TipoDocumentoIdentidad { get; set; }
        public string NumeroDocumentoIdentidad { get; set; }
        public string TelefonoPrincipal { get; set; }
        public string TelefonoSecundario { get; set; }
        public string TipoCliente { get; set; }
        public string TipoTelefonoPrincipal { get; set; }
        public string DescripcionResultado { get; set; }
        public bool ComunicacionPorEmail { get; set; }
        public bool ComunicacionPorSms { get; set; }
        public bool ConsentimientoMarketing { get; set; }
        public bool ConsentimientoPerfiles { get; set; }
        public bool ConsentimientosTerceros { get; set; }
        public string IdUsuario { get; set; }
        public string DiasRegistro { get; set; }

        /// <summary>
        /// Joins Nombre, SegundoNombre, ApellidoMaterno and ApellidoPaterno in that order, with one
        /// space before each later part. Any later part that is null, empty or whitespace is left
        /// out. For example, "N", " ", "M" and "P" give "N M P".
        /// </summary>
        public string GetCompleteName()
        {
            // Nombre is taken as it is, without the whitespace check. A null Nombre starts an
            // empty builder, so the result then begins with a space if any later part is present.
            StringBuilder completeName = new StringBuilder(Nombre);

            if (!string.IsNullOrWhiteSpace(SegundoNombre))
            {
                completeName.Append(" ");
                completeName.Append(SegundoNombre);
            }

            if (!string.IsNullOrWhiteSpace(ApellidoMaterno))
            {
                completeName.Append(" ");
                completeName.Append(ApellidoMaterno);
            }

            if (!string.IsNullOrWhiteSpace(ApellidoPaterno))
            {
                completeName.Append(" ");
                completeName.Append(ApellidoPaterno);
            }

            return completeName.ToString();
        }
    }
}

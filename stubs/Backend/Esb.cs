// Stand-in for the company's backend API: the ESB family. Every operation is a POST of a
// {Header, Body} envelope to one of a service's paths (e.g. /user/retrieve), told apart only by
// Header.Funcionalidad; the reply is {Header{IdPeticion}, Body{CodigoResultado,
// DescripcionResultado, ...}} with HTTP 200, the business result being in CodigoResultado.
//
// Adding an operation: one static method anywhere in this assembly, e.g.
//
//     [Esb("/supply/retrieve", "getSupplies")]
//     static JsonObject GetSupplies(EsbCall call)
//     {
//         var user = call.Account();
//         return Esb.Body("0", "OK", new { ListaSuministro = ... });
//     }
//
// Pass store records inside an anonymous object (they are copied); never attach store nodes to
// a reply node directly.
using System;
using System.Linq;
using System.Text.Json.Nodes;

namespace Backend
{
    /// <summary>Marks a handler of the ESB operation (path, Funcionalidad).</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class EsbAttribute : Attribute
    {
        public EsbAttribute(string path, string funcionalidad)
        {
            Path = path;
            Funcionalidad = funcionalidad;
        }

        public string Path { get; }
        public string Funcionalidad { get; }
    }

    /// <summary>One envelope call as a handler sees it.</summary>
    public sealed class EsbCall
    {
        public Store Store { get; init; }
        public string Path { get; init; }
        public JsonObject Header { get; init; }
        public JsonObject Body { get; init; }
        /// <summary>The server's own base URL as the caller reached it (e.g. http://127.0.0.1:5080), for links in replies.</summary>
        public string BaseUrl { get; init; }

        public string SistemaOrigen => Header["SistemaOrigen"]?.ToString();
        public string CodSistema => Header["CodSistema"]?.ToString();

        /// <summary>The account the envelope names: its evvanixID, else the login name in the given field (null when none).</summary>
        public User Account(string loginField = "Username")
        {
            return Store.UserByEvvanixId(Str("evvanixID")) ?? Store.UserByLogin(Str(loginField));
        }

        /// <summary>A Body field as text (null when absent); the name is matched ignoring case.</summary>
        public string Str(string name)
        {
            return Body?.FirstOrDefault(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)).Value?.ToString();
        }
    }

    public static class Esb
    {
        /// <summary>A reply Body: the result code and description, then the given fields.</summary>
        public static JsonObject Body(string code, string description, object fields = null)
        {
            var body = new JsonObject
            {
                ["CodigoResultado"] = code,
                ["DescripcionResultado"] = description
            };

            if (fields != null)
            {
                foreach (var field in Json.ToNode(fields).AsObject())
                {
                    body[field.Key] = field.Value?.DeepClone();
                }
            }

            return body;
        }
    }
}

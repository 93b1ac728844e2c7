using System;
namespace Data.services.Base
{
    /// <summary>
    /// Excepción que se lanza cuando la aplicación está configurada para no acceder a
    /// ningún servicio web.
    /// </summary>
    public class ServiciosDeshabilitadosException : Exception
    {
        /// <summary>
        /// The three constructors follow the standard Exception pattern, so callers can attach a
        /// message or wrap an inner cause.
        /// </summary>
        public ServiciosDeshabilitadosException() : base() { }
        public ServiciosDeshabilitadosException(string message) : base(message) { }
        public ServiciosDeshabilitadosException(string message, Exception inner) : base(message, inner) { }
    }
}

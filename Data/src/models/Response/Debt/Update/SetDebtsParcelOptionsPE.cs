/*
 * Defines two shapes: one with only a result code and description, and one with a Header and a
 * Body typed as its own class.
 */
using Data.models.Response.V2;

namespace Data.models.Response.Debt.Update
{
    public class SetDebtsParcelOptionsResponsePE
    {
        public string CodigoResultado { get; set; }

        public string DescripcionResultado { get; set; }
    }

    public class SetDebtsParcelOptionsBodyPE
    {
        public Header Header { get; set; }
        /// <summary>
        /// Its type is the enclosing class, so the structure can nest repeatedly.
        /// </summary>
        public SetDebtsParcelOptionsBodyPE Body { get; set; }
    }
}

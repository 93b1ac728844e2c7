/*
 * Plain property bag mirroring the public form fields: names, document type and number, email and
 * two phone numbers, with no validation.
 */
using System;

namespace QuavaTia.Droid.Modules.PublicZone.Emergency.Blackout.PublicForm
{
    public class PublicFormModel
    {
        public String FirstName { get; set; }
        public String Surname { get; set; }
        public String DocumentType { get; set; }
        public String DocumentNumber { get; set; }
        public String Email { get; set; }
        public String CellphoneNumber { get; set; }
        public String SecondNumber { get; set; }

    }
}

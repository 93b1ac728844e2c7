/*
 * Holds a registration form's entries as plain settable strings, with no validation or defaults.
 */
namespace QuavaTia.Droid.Modules.PublicZone.UserManagement.Register
{
    public class RegisterModel
    {
        public RegisterModel()
        {
        }

        public string FirstName { get; set; } 
        public string Surname { get; set; } 
        public string DocumentType { get; set; }
        public string DocumentNumber { get; set; }
        public string Email { get; set; } 
        public string CellphoneNumber { get; set; }
        public string Password { get; set; } 
        /// <summary>
        /// Stored next to Password for comparison, though this class does no comparison itself.
        /// </summary>
        public string PasswordConfirmation { get; set; }
    }
}

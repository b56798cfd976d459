/*
 * Carries an Email and Password pair as plain settable strings.
 */
namespace GarvaVia.Models
{
    public class LoginValid
    {
        public string Email { get; set; }
        public string Password { get; set; }

    }

}

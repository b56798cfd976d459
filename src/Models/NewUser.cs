namespace GarvaVia.Models
{
    /// <summary>
    /// The account a person signs up with, posted as entered.
    /// </summary>
    public class NewUser
    {
        public string Name { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
    }
}

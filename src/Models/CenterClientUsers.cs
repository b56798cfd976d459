/*
 * Pairs a ClientName with a type string, and both default to null.
 */
namespace GarvaVia.Models
{
    public class CenterClientUsers
    {
        public string ClientName { get; set; }
        public string type { get; set; }
    }
}

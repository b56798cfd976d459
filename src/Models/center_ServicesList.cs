/*
 * Minimal public pair of an integer id and a service string.
 */
namespace GarvaVia.Models
{
    public class center_ServicesList
    {
        public int id { get; set; }
        public string service { get; set; }
    }
}

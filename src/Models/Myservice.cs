/*
 * Public record of one service's name, notes, status and decimal price, together with an integer
 * centerId.
 */
namespace GarvaVia.Models
{
    public class Myservice
    {
        public string Service_Name { get; set; }
        public string Service_Notes { get; set; }
        public string Status { get; set; }
        public decimal Service_Price { get; set; }
        public int centerId { get; set; }
    }
}

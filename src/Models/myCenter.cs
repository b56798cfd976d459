/*
 * Reduced center record with Id, name, address, mobile, status and payment, but no totals or
 * dates.
 */
namespace GarvaVia.Models
{
    public class myCenter
    {
        public int Id { get; set; }
        public string center_Name { get; set; }
        public string Center_Address { get; set; }
        public string Center_Mobile { get; set; }
        public string Status { get; set; }
        public string Payment { get; set; }
    }
}

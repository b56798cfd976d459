/*
 * Four settable fields name a center, a requested service by both name and ID, and a client.
 */
namespace GarvaVia.Models
{
    public class CenterAddRequest
    {
        public string center_Name { get; set; }
        public string Requested_Service_Name { get; set; }
        public int Requested_Service_ID { get; set; }
        public string ClientName { get; set; }
    }
}

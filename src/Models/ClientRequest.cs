/*
 * Internal record carrying a request number, a center name and an Id.
 */
namespace GarvaVia.Models
{
    class ClientRequest
    {
        public string Request_Number { get; set; }

        public string center_Name { get; set; }
        public int Id { get; set; }
    }
}

/*
 * Record of one request: its number, user, center name, requested service and current status.
 */
namespace GarvaVia.Models
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal to this assembly.
    /// </summary>
    class CenterRequest
    {
        public int Id { get; set; }
        public string Request_Number { get; set; }
        public string UserName { get; set; }
        public string CenterName { get; set; }
        public int Requested_Service { get; set; }
        public string Request_Current_Status { get; set; }
        public int centId { get; set; }
    }
}

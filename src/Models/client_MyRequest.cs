/*
 * Internal record of one client request, holding its number, center, requested service by name and
 * ID, creation time, current status and client name.
 */
using System;

namespace GarvaVia.Models
{
    class client_MyRequest
    {
        public int Id { get; set; }
        public string Request_Number { get; set; }
        public string center_Name { get; set; }
        public string Requested_Service_Name { get; set; }
        public int Requested_Service_ID { get; set; }
        public DateTime Request_Create_Date { get; set; }
        public string Request_Current_Status { get; set; }
        public string ClientName { get; set; }
    }
}

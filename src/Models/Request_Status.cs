/*
 * Internal record of one status entry: a Client_Request integer, status text, details and a
 * timestamp.
 */
using System;

namespace GarvaVia.Models
{
    class Request_Status
    {
        public int Client_Request { get; set; }
        public string Service_Status { get; set; }
        public string Status_Details { get; set; }
        public DateTime Create_Date { get; set; }
    }
}

/*
 * Internal record of a status string, its details text and a creation timestamp.
 */
using System;

namespace GarvaVia.Models
{
    class Client_myRequestStates
    {
        public string Service_Status { get; set; }
        public string Status_Details { get; set; }
        public DateTime Create_Date { get; set; }
    }
}

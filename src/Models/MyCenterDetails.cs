/*
 * Holds the same fields as Center except Center_email, as a separate settable record. Values that
 * are never set default to null, zero or DateTime.MinValue.
 */
using System;

namespace GarvaVia.Models
{
    public class MyCenterDetails
    {
        public int Id { get; set; }
        public string center_Name { get; set; }
        public string Center_Address { get; set; }
        public string Center_Mobile { get; set; }
        public string Payment { get; set; }
        public string Responsible_Person { get; set; }
        public int Center_Category { get; set; }
        public string Notes { get; set; }
        public string Status { get; set; }
        public DateTime Create_Date { get; set; }
        public int Total_Requests { get; set; }
        /// <summary>
        /// The decimal totals keep base-ten amounts exact.
        /// </summary>
        public decimal Total_Paid { get; set; }
        public decimal Remain { get; set; }

    }
}

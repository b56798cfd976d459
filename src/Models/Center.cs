/*
 * Mutable record of a center's contact fields, category, status and running totals, with no
 * validation or behavior. Strings that are never set stay null, numbers stay zero, and Create_Date
 * stays DateTime.MinValue.
 */
using System;

namespace GarvaVia.Models
{
    public class Center
    {
        public int Id { get; set; }
        public string Center_email { get; set; }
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
        /// Total_Paid and Remain are decimal, so base-ten amounts stay exact, unlike with double.
        /// </summary>
        public decimal Total_Paid { get; set; }
        public decimal Remain { get; set; }
    }
}

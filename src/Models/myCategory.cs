/*
 * Public record of a category's Id, Category1 text, notes, status and creation time, and nothing
 * in it is validated.
 */
using System;

namespace GarvaVia.Models
{
    public class myCategory
    {
        public int Id { get; set; }
        public string Category1 { get; set; }
        public string Notes { get; set; }
        public string Status { get; set; }
        public DateTime Create_Date { get; set; }
    }
}

/*
 * Internal record holding a link's Id, name, URL string and notes.
 */
namespace GarvaVia.Models
{
    class Link
    {
        public int Id { get; set; }
        public string Link_Name { get; set; }
        public string Link_URL { get; set; }
        public string Notes { get; set; }
    }
}

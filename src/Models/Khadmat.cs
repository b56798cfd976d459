/*
 * Internal record of an Id, Khedma_url, Khedma_Name and Notes, all settable.
 */
namespace GarvaVia.Models
{
    class Khadmat
    {
        public int Id { get; set; }
        public string Khedma_url { get; set; }
        public string Khedma_Name { get; set; }
        public string Notes { get; set; }
    }
}

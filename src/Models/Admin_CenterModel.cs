/*
 * Bundles a list of CenterClientUsers with one MyCenterDetails, and both start null.
 */
using System.Collections.Generic;

namespace GarvaVia.Models
{
    public class Admin_CenterModel
    {
        public List<CenterClientUsers> Cilent_Users_list { get; set; }
        public MyCenterDetails myCenterDetails { get; set; }
    }
}

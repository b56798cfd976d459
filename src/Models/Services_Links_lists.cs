/*
 * Groups a sequence of Link and a sequence of Khadmat, and both stay null until assigned.
 */
using System.Collections.Generic;

namespace GarvaVia.Models
{
    class Services_Links_lists
    {
        public IEnumerable<Link> myLinks { get; set; }
        public IEnumerable<Khadmat> KhadmatList { get; set; }
    }
}

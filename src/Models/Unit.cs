/*
 * One named unit with a code, a zonesettingsx byte list, and cmyk and rgb value lists.
 */
using System.Collections.Generic;

namespace DraviTix.Models
{
    class Unit
    {
        public string name { get; set; }

        public string code { get; set; }
        public List<byte> zonesettingsx { get; set; }
        public List<double> cmyk { get; set; }
        public List<double> rgb { get; set; }
    }
}

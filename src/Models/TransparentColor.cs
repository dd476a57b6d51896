/*
 * Defines a search-type enum and a record holding an integer type plus text and value strings that
 * start empty.
 */
using DraviTix.Classes;
using Newtonsoft.Json;

namespace DraviTix.Models
{
    internal class TransparentColor
    {
        public enum enmSearchType
        {
            FullName, NameStarts, NameEnds
        }

        public int type { get; set; }
        public string text { get; set; } = "";
        public string value { get; set; } = "";

    }
}

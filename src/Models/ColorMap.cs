using System;
using System.Collections.Generic;

namespace DraviTix.Models
{
    /// <summary>
    /// Maps press separation names onto the four process colours using the lowercase alias lists
    /// below.
    /// </summary>
    class ColorMap
    {
        /// <summary>
        /// Matching is whole-name against lowercase aliases, so "K" maps to "Black"; a name
        /// matching no alias comes back unchanged.
        /// </summary>
        public string GetColorName(string name)
        {
            string default_name = name;
            if (black.IndexOf(name.ToLower()) >= 0) return "Black";
            if (cyan.IndexOf(name.ToLower()) >= 0) return "Cyan";
            if (magenta.IndexOf(name.ToLower()) >= 0) return "Magenta";
            if (yellow.IndexOf(name.ToLower()) >= 0) return "Yellow";
            return default_name;
        }

        /// <summary>
        /// Returns the matched alias, not the colour name, or "" when none matches. Lists are
        /// checked black, cyan, magenta, yellow, and within a list the first matching alias wins,
        /// so the full name, listed first, comes before its letter: "Job_1_Black" gives "black".
        /// </summary>
        public string IsColorNameOnLastPosition(string name)
        {
            string res = "";
            // Single-letter aliases match many names, e.g. "Spot_Pink" ends with "k" and returns
            // "k".
            black.ForEach(el => 
            { 
                if (res == "" && name.ToLower().EndsWith(el, StringComparison.Ordinal)) res = el;
            });

            if (res != "") return res;

            cyan.ForEach(el =>
            {
                if (res == "" && name.ToLower().EndsWith(el, StringComparison.Ordinal)) res = el;
            });

            if (res != "") return res;

            magenta.ForEach(el =>
            {
                if (res == "" && name.ToLower().EndsWith(el, StringComparison.Ordinal)) res = el;
            });

            if (res != "") return res;

            yellow.ForEach(el =>
            {
                if (res == "" && name.ToLower().EndsWith(el, StringComparison.Ordinal)) res = el;
            });

            return res;
        }

        public List<string> black { get; set; } = new List<string> { "black", "b", "k" };
        public List<string> cyan { get; set; } = new List<string> { "cyan", "c" };
        public List<string> magenta { get; set; } = new List<string> { "magenta", "m" };
        public List<string> yellow { get; set; } = new List<string> { "yellow", "y" };
    }
}

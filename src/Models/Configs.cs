/*
 * Top-level settings record that bundles logging options, the temp path, the language, all input
 * configurations, transparent colours and license data under one _id.
 */
using System.Collections.Generic;

namespace DraviTix.Models
{
    class Configs
    {
        public string _id { get; set; }
        public int last_index { get; set; }
        public bool active_logs { get; set; }
        public int max_log_jobs { get; set; }
        public string path_temps { get; set; }
        public string language { get; set; }
        public List<Config> configs { get; set; }
        public List<TransparentColor> transparent_colors { get; set; }
        public LicenseGS licenseGS { get; set; }
    }
}

/*
 * Holds job-name schemes. Each JobNameScheme keeps a name format, sheet and colour markers, front
 * and back definitions, and default, deletable and sheet_based0 flags. JobNameSchemes collects the
 * schemes together with a last_index counter and a ColorMap of colour aliases.
 */
using System.Collections.Generic;

namespace DraviTix.Models
{
    public class JobNameScheme
    {
        public string id { get; set; } = "";
        public bool can_be_deleted { get; set; } = true;
        public string name_format { get; set; } = "";
        public bool is_default { get; set; } = false;
        public string sheet_marker { get; set; } = "";
        public string color_marker { get; set; } = "";
        public bool sheet_based0 { get; set; } = false;
        public string front_def { get; set; } = "";
        public string back_def { get; set; } = "";
    }

    class JobNameSchemes
    {
        public string _id { get; set; }
        public int last_index { get; set; }
        public List<JobNameScheme> schemes { get; set; }
        public ColorMap color_map { get; set; }
    }

}

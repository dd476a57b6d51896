/*
 * Holds the settings of one input configuration: input folder and format, resolution, rotation,
 * mirror and negativ flags, file handling after processing, timeouts, preview and coverage
 * options, and its clients. Both constructors set fixed defaults, and the second one takes only id
 * from its argument.
 */
using System.Collections.Generic;

namespace DraviTix.Models
{
    public class Config
    {
        public Config()
        {
            id = "";
            input_folder = "";
            input_format = "PPF";
            resolution = "";
            rotation = 0;
            mirror = false;
            negativ = false;
            id_format_name = "";
            port_db = 5984;
            file_after_precessing = "delete";
            file_move_path = "";
            enabled = false;
            deleted = false;
            waiting_time4job_name = 12;
            calculate_coverage = false;
            pdf4preview = false;
            pdf4preview_path = "";
            input_timeout = 60;
            prepress_layout = "Plate";
        }

        /// <summary>
        /// Copies only item.id and resets the rest. input_format becomes empty instead of "PPF".
        /// calculate_coverage, pdf4preview, pdf4preview_path and input_timeout are not assigned
        /// here, so they stay false, null and 0 rather than taking the first constructor's values.
        /// </summary>
        public Config(Config item)
        {
            id = item.id;
            input_folder = "";
            input_format = "";
            resolution = "";
            rotation = 0;
            mirror = false;
            negativ = false;
            id_format_name = "";
            port_db = 5984;
            file_after_precessing = "delete";
            file_move_path = "";
            enabled = false;
            deleted = false;
            waiting_time4job_name = 12;
            prepress_layout = "Plate";
        }

        public string id { get; set; }
        public string input_folder { get; set; }
        public string input_format { get; set; }
        public string resolution { get; set; }
        public int rotation { get; set; }
        public bool mirror { get; set; }
        public bool negativ { get; set; }
        public string id_format_name { get; set; }
        public int port_db { get; set; }
        public string file_after_precessing { get; set; }
        public string file_move_path { get; set; }
        public bool enabled { get; set; }
        public bool deleted { get; set; }
        public int waiting_time4job_name { get; set; } = 12;
        /// <summary>
        /// Neither constructor assigns clients, so this initializer leaves it as an empty list
        /// after either one runs.
        /// </summary>
        public List<Client> clients { get; set; } = new List<Client>();
        public bool calculate_coverage { get; set; }
        public bool pdf4preview { get; set; }
        public string pdf4preview_path { get; set; }
        public int input_timeout { get; set; }
        public string prepress_layout { get; set; }
    }
}

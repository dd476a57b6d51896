/*
 * Shape of a stored record as it is read back: _id and _rev, press and paper details, date, time
 * and status text, front and back unit lists, previews, resolution, size and sheet number. Unlike
 * ToCouch, it carries _rev, uses camel-case names such as pressName, and has no side field.
 */
using System.Collections.Generic;

namespace DraviTix.Models
{
    class FromCouch
    {
        public string _id { get; set; }
        public string _rev { get; set; }

        public string plotdlg { get; set; }

        public string pressName { get; set; }

        public string pressID { get; set; }

        public List<double> paperExtent { get; set; }

        public string date { get; set; }

        public string time { get; set; }

        public string timestamp { get; set; }

        public string status { get; set; }

        public List<Unit> back { get; set; }
        public List<Unit> front { get; set; }

        public int keys { get; set; }

        public string previewBack { get; set; }
        public string previewFront { get; set; }
        public List<int> resolution { get; set; }
        public List<int> size { get; set; }

        public int sheetnumber { get; set; }

        public string eversion { get; set; }
    }
}

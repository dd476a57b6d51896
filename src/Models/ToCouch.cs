/*
 * Shape of the record as it is written out, with the same press, paper, timing, status, unit,
 * preview, resolution, size and sheet fields as FromCouch. All names are lower case, such as
 * pressname and previewfront, there is no _rev, and an extra side string is carried.
 */
using System.Collections.Generic;

namespace DraviTix.Models
{
    class ToCouch
    {
        public string _id { get; set; }

        public string plotdlg { get; set; }

        public string pressname { get; set; }

        public string pressid { get; set; }

        public List<double> paperextent { get; set; }

        public string date { get; set; }

        public string time { get; set; }

        public string timestamp { get; set; }

        public string status { get; set; }

        public List<Unit> back { get; set; }
        public List<Unit> front { get; set; }

        public int keys { get; set; }

        public string previewback { get; set; }
        public string previewfront { get; set; }
        public List<int> resolution { get; set; }
        public List<int> size { get; set; }

        public int sheetnumber { get; set; }

        public string side { get; set; }

        public string eversion { get; set; }
    }
}

using CefSharp.WinForms;
using DraviTix.Models;
using System;
using System.Collections.Generic;
using System.IO;

namespace DraviTix.Classes.Config
{
    /// <summary>
    /// Settings shared by the whole program; the start fills them from the INI file, the
    /// database and the licence check.
    /// </summary>
    internal static class ConfigBase
    {
        // Database server
        public static string IPAddress { get; set; } = "127.0.0.1";
        public static string Port { get; set; } = "5984";

        private static string pathTemp;
        /// <summary>
        /// Work folder; it exists once set.
        /// </summary>
        public static string PathTemp
        {
            get { return pathTemp; }
            set
            {
                pathTemp = value;
                Directory.CreateDirectory(pathTemp);
            }
        }

        /// <summary>
        /// Address of this machine from the INI file; empty means the network interface's one.
        /// </summary>
        public static string LocalIP { get; set; } = "";
        public static string LocalPressName { get; set; } = "default";

        public static bool LogActive { get; set; }
        public static int MaxLogJobs { get; set; } = 200;

        // Edition and licence, set by the licence check
        public static bool light_version { get; set; }
        public static bool pro_version { get; set; } = true;
        public static int ValidDongle { get; set; }
        public static int DongleNumber { get; set; }
        public static DateTime DongleCreation { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Slice width and its division for the coverage, in mm.
        /// </summary>
        public static double SliceWidth { get; set; } = 5;
        public static double SliceDivision { get; set; } = 1;

        public static List<Models.Config> Configs { get; set; } = new List<Models.Config>();
        public static List<JobNameScheme> Schemes { get; set; } = new List<JobNameScheme>();
        public static List<TransparentColor> TransparentColors { get; set; } = new List<TransparentColor>();
        public static LicenseGS License_GS { get; set; }
        public static int License_GS_v { get; set; }
        public static ColorMap colorMap { get; set; } = new ColorMap();
        public static ChromiumWebBrowser chromeBrowser { get; set; }

        static ConfigBase()
        {
            PathTemp = Path.Combine(Path.GetTempPath(), "DraviTix");
        }

        /// <summary>
        /// The configuration with this id, or null.
        /// </summary>
        public static Models.Config GetConfig(string id)
        {
            return Configs?.Find(c => c.id == id);
        }

        /// <summary>
        /// The name scheme with this id, or null.
        /// </summary>
        public static JobNameScheme GetScheme(string id)
        {
            return Schemes?.Find(s => s.id == id);
        }
    }
}

using DraviTix.Classes;
using DraviTix.Classes.Config;
using DraviTix.Forms;
using DraviTix.Models;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace DraviTix
{
    static class Program
    {
        private const int RTLD_LAZY = 1, RTLD_NOW = 2, RTLD_DEEPBIND = 8, RTLD_GLOBAL = 0x100;

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string fileName, int flags);

        // Repeats the licence check while the program runs.
        private static System.Threading.Timer licenceTimer;

        [STAThread]
        static void Main()
        {
            LoadNativeLibraries(AppDomain.CurrentDomain.BaseDirectory);

            if (new ProcessLimit(Application.ProductName, 1).ExceedLimit)
                return;

            string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "DI", Application.ProductName);
            string logPath = Path.Combine(dataPath, "logs");
            Directory.CreateDirectory(logPath);
            new LogFiles(logPath);
            ConfigFile.LoadFile(Path.Combine(dataPath, Application.ProductName + ".ini"));

            ConfigDB configDB = LoadSettings();
            LogFiles.CreatNewLogFile();

            License.License.GetStatus(false);
            licenceTimer = new System.Threading.Timer(_ => License.License.GetStatus(false), null, TimeSpan.FromMinutes(10), TimeSpan.FromMinutes(10));
            configDB.SetConfigsByVersion();

            // Each datagram works on the stored configurations as they are now.
            IPRecognition.StartIPRecognition((oldIP, newIP) => new ConfigDB().ReplaceIP(oldIP, newIP), (clientIP, pressName) => new ConfigDB().ReplacePress(clientIP, pressName));
            new FilesManagement().Start(dataPath);
            LogsDocDB logsDB = new LogsDocDB();
            AppMessages.SetCallBack(() => logsDB.NewLogs(AppMessages.Message));
            new MainActivity().Start();

            Application.EnableVisualStyles();
            Application.Run(new AllConfigurations());
            // The folder workers and the discovery run on foreground threads.
            Environment.Exit(0);
        }

        /// <summary>
        /// Reads the configurations, the name schemes and the system settings from the database
        /// into ConfigBase, and stores the documents as loaded so that the settings pages can
        /// update them field by field.
        /// </summary>
        internal static ConfigDB LoadSettings()
        {
            ConfigDB configDB = new ConfigDB();
            ConfigBase.Configs = configDB.ToList();
            ConfigBase.TransparentColors = configDB.getTransparentColors();
            ConfigBase.PathTemp = configDB.PathTemps;
            ConfigBase.MaxLogJobs = configDB.MaximLogJobs;
            ConfigBase.LogActive = configDB.ActiveLogs;
            JobNameSchemeDB schemeDB = new JobNameSchemeDB();
            ConfigBase.Schemes = schemeDB.ToList();
            ConfigBase.colorMap = schemeDB.ColorMap;
            configDB.SaveConfigs();
            schemeDB.SaveSchemes();
            return configDB;
        }

        /// <summary>
        /// On Unix, Magick.NET's native library brings its own copies of the libraries that
        /// System.Drawing's libgdiplus uses; loading libgdiplus first and Magick with its own
        /// symbols keeps the two apart in one process.
        /// </summary>
        internal static void LoadNativeLibraries(string _folder)
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix)
                return;
            string arch = RuntimeInformation.ProcessArchitecture == Architecture.Arm64 ? "arm64" : "x64";
            dlopen("libgdiplus.so.0", RTLD_LAZY | RTLD_GLOBAL);
            dlopen(Path.Combine(_folder, $"libMagick.Native-Q8-{arch}.dll.so"), RTLD_NOW | RTLD_DEEPBIND);
        }
    }
}

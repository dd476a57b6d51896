using DraviTix.Classes;
using DraviTix.Classes.Config;
using MyDataBase;
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace DraviTix.Tests
{
    /// <summary>
    /// Runs before any test: the native libraries as the program loads them, the INI file with
    /// LocalIP, and a clean database on the test command's server.
    /// </summary>
    internal static class TestSetup
    {
        public const string NameDB = "inkzone_sliced_jobs";

        [ModuleInitializer]
        internal static void Init()
        {
            Program.LoadNativeLibraries(AppDomain.CurrentDomain.BaseDirectory);
        }

        /// <summary>
        /// Every message posted reaches the log documents, as the start joins them.
        /// </summary>
        public static void ListenToMessages()
        {
            var logs = new Models.LogsDocDB();
            AppMessages.SetCallBack(() => logs.NewLogs(AppMessages.Message));
        }

        /// <summary>
        /// The sides of a stored job, read from its zip attachment.
        /// </summary>
        public static Newtonsoft.Json.Linq.JObject Sides(CouchDB _couch, string _jobId)
        {
            string rev = (string)Newtonsoft.Json.Linq.JObject.Parse(_couch.Get_Couch_content(_jobId))["_rev"];
            byte[] zip = _couch.GetAttachmentRequest(_jobId, rev, "sides.zip");
            using (var archive = new System.IO.Compression.ZipArchive(new MemoryStream(zip)))
            using (var reader = new StreamReader(archive.GetEntry("sides").Open()))
                return Newtonsoft.Json.Linq.JObject.Parse(reader.ReadToEnd());
        }

        /// <summary>
        /// A new folder under the system's temp folder.
        /// </summary>
        public static string NewFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "dravitix-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Empties the database and sets ConfigBase as the start leaves it with LocalIP 127.0.0.1.
        /// </summary>
        public static void ResetDatabase()
        {
            string ini = Path.Combine(NewFolder(), "DraviTix.ini");
            File.WriteAllText(ini, "[GENERAL]\nLocalIP=127.0.0.1\n");
            ConfigFile.LoadFile(ini);
            new LogFiles(Path.GetDirectoryName(ini));
            ConfigBase.LogActive = false;
            var request = System.Net.WebRequest.Create($"http://127.0.0.1:5984/{NameDB}");
            request.Method = "DELETE";
            request.Proxy = null;
            try { request.GetResponse().Close(); } catch (System.Net.WebException) { }
            ConfigBase.Configs = new System.Collections.Generic.List<Models.Config>();
            ConfigBase.Schemes = new System.Collections.Generic.List<Models.JobNameScheme>();
            ConfigBase.TransparentColors = new System.Collections.Generic.List<Models.TransparentColor>();
            ConfigBase.colorMap = new Models.ColorMap();
            ConfigBase.PathTemp = NewFolder();
            // The start's ConfigDB stores the design document.
            new ConfigDB();
        }
    }
}

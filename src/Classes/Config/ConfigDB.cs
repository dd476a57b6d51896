/*
 * Keeps the application's configurations in one CouchDB document and holds them in memory as a
 * single Configs object. The constructor sets defaults, replaces them with the stored document
 * when one is read, and then fills any fields that are still missing. Callers change the in-memory
 * lists through the item, replace and save methods. SaveConfigs hands the list to ConfigBase and
 * writes the whole document, while each scalar property setter writes only its own field.
 * Enumeration, ToList and Count all read the same live list, so they see edits before those edits
 * are saved.
 */
using DraviTix.Models;
using MyDataBase;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DraviTix.Classes.Config
{
    using Config = DraviTix.Models.Config;
    class ConfigDB : IEnumerable<Config>, IDisposable
    {
        private String NameDB = "inkzone_sliced_jobs";
        /// <summary>
        /// Id of the single document that holds every setting. It is used as Configs._id and as the
        /// key for every read and write of that document.
        /// </summary>
        private String NameDocument_Config = "configs";
        private Configs Configs = new Configs();

        /// <summary>
        /// Created once in the constructor. Every method that reads or writes the database goes
        /// through this handle.
        /// </summary>
        private CouchDB couchDB;

        #region Struc
        public struct stDataBases
        {
            public string ip { get; set; }
            public string port { get; set; }
            public stDataBases(string _ip, string _port)
            {
                ip = _ip;
                port = _port;
            }
        }
        #endregion

        #region DataBase LogsArea
        public ConfigDB()
        {
            couchDB = new CouchDB(ConfigBase.IPAddress, ConfigBase.Port, NameDB);

            couchDB.CheckInsert_Design();
            couchDB.SET_RevLimit_Couch(1);

            Configs.configs = new List<Config>();
            Configs.transparent_colors = new List<TransparentColor>();
            Configs._id = NameDocument_Config;
            Configs.last_index = 0;
            Configs.active_logs = false;
            Configs.path_temps = ConfigBase.PathTemp;
            Configs.max_log_jobs = 200;
            
            // An empty result keeps the defaults above. Otherwise the stored document replaces the
            // whole default object, so a field absent from it comes back as null or zero and is
            // filled in below.
            string result = couchDB.Get_Couch_content(NameDocument_Config);
            if (result != "")
            {
                Configs = JsonConvert.DeserializeObject<Configs>(result);
            }
            // These fields get the same defaults as above. Language has no default above and is
            // set to "us" only here.
            if (Configs.path_temps == null)
                Configs.path_temps = ConfigBase.PathTemp;
            if (Configs.max_log_jobs <= 0)
                Configs.max_log_jobs = 200;
            if (Configs.language == null || Configs.language == "")
                Configs.language = "us";
            if (Configs.transparent_colors == null)
                Configs.transparent_colors = new List<TransparentColor>();


            // Gives each configuration at least one client, so code that reads a configuration's
            // first client always finds one.
            Configs.configs.ForEach(c => {
                if (c.clients.Count == 0)
                    c.clients.Add(new Client());
            });
            
        }
        /// <summary>
        /// Changes the address on every client that matches oldIP, in every configuration. It saves
        /// once, and only if at least one client changed; with no match, nothing is written.
        /// </summary>
        internal void ReplaceIP(string oldIP, string newIP)
        {
            bool ipChanged = false;
            Configs.configs.ForEach(cnf =>
            {
                cnf.clients.ForEach(cl => {
                    if (cl.ip == oldIP)
                    {
                        cl.ip = newIP;
                        ipChanged = true;
                    }
                });
            });
            if (ipChanged)
            {
                SaveConfigs();
            }
        }
        /// <summary>
        /// Sets the press name only on non-local clients at clientIP whose name differs and when
        /// the new name isn't blank, so repeating a call causes no save. Each change is logged with
        /// the configuration id, the client and both names before it is applied.
        /// </summary>
        internal void ReplacePress(string clientIP, string newPressName)
        {
            LogFiles.SaveLogFile(string.Format("{0} - {1} ", clientIP, newPressName), LogFiles.LOG_INFO);
            bool bChanged = false;
            Configs.configs.ForEach(cnf =>
            {
                cnf.clients.ForEach(cl =>
                {
                    if ((cl.ip == clientIP && !cl.IsLocalIP() &&  newPressName.Trim().Length > 0) 
                    && cl.press_name != newPressName )
                    {
                        LogFiles.SaveLogFile(string.Format("{0} - {1} - {2} - {3} - {4} - {5} - {6}", cnf.id, cl.name, cl.ip, clientIP, cl.IsLocalIP(), cl.press_name, newPressName), LogFiles.LOG_INFO);
                        cl.press_name = newPressName;
                        bChanged = true;
                    }
                });
            });
            if (bChanged)
            {
                SaveConfigs();
            }
        }

        /// <summary>
        /// Serializes only the configs list. Serialized returns the whole document, including
        /// colors, license and counters.
        /// </summary>
        public string getConfigsJson()
        {
            return JsonConvert.SerializeObject(Configs.configs);
        }
        /// <summary>
        /// Entries whose text or value is the empty string are left out. An entry with a null field
        /// still passes, because null is not equal to string.Empty.
        /// </summary>
        public string getTransparentColorsJson()
        {
            return JsonConvert.SerializeObject(Configs.transparent_colors.Where(el => el.text != string.Empty && el.value != string.Empty).ToList());
        }

        public List<TransparentColor> getTransparentColors()
        {
            return Configs.transparent_colors.Where(el => el.text != string.Empty && el.value != string.Empty).ToList();
        }

        /// <summary>
        /// After this the configs list is null, so enumeration, Count, the item methods and the
        /// save methods can no longer be used on this instance.
        /// </summary>
        public void Dispose()
        {
            if (Configs != null)
            {
                if (Configs.configs != null)
                {
                    // The list is shared with ConfigBase and callers of ToList, so it is let go,
                    // not emptied.
                    Configs.configs = null;
                }
            }
        }

        public string Serialized()
        {
            return JsonConvert.SerializeObject(Configs);
        }

        /// <summary>
        /// Clients at the loopback address or at ConfigBase.LocalIP are given
        /// ConfigBase.LocalPressName before every save. A press name set on them by other means
        /// does not persist.
        /// </summary>
        public void SaveConfigs()
        {
            Configs.configs.ForEach(cfg => {
                cfg.clients.ForEach(cl =>
                {
                    if ((cl.ip == "127.0.0.1") || (cl.ip == ConfigBase.LocalIP))
                    {
                        cl.press_name = ConfigBase.LocalPressName;
                    }
                });
            });
            
            // The folder workers read ConfigBase, so they see the saved list without a restart.
            ConfigBase.Configs = Configs.configs;
            String json = JsonConvert.SerializeObject(Configs);
            String result = couchDB.UPDATE_Couch(json, NameDocument_Config);
            // When the update returns an empty string, the code falls back to creating the
            // document with PUT, which covers the first save.
            if (result == "")
            {
                couchDB.PUT_Couch(json, NameDocument_Config);
            }
        }

        /// <summary>
        /// Replaces the whole configs list with the parsed JSON array, hands the same instance to
        /// ConfigBase, and then runs the full save.
        /// </summary>
        public void SaveConfigs(string _json)
        {
            List<Config> jsonobj = JsonConvert.DeserializeObject<List<Config>>(_json);
            Configs.configs = jsonobj;
            ConfigBase.Configs = jsonobj;
            SaveConfigs();
        }

        /// <summary>
        /// Only entries with non-empty text and value go into the saved document.
        /// </summary>
        public void SaveTransparentColors(string _json)
        {
            List<TransparentColor> jsonobj = JsonConvert.DeserializeObject<List<TransparentColor>>(_json);
            Configs.transparent_colors = jsonobj.Where(el => el.text != string.Empty && el.value != string.Empty).ToList(); 
            ConfigBase.TransparentColors = jsonobj;
            SaveConfigs();
        }

        /// <summary>
        /// In both branches Configs.licenseGS ends up as the parsed license. That same object is
        /// shared with ConfigBase.License_GS and then saved.
        /// </summary>
        public void SaveLicenseGS(string _json)
        {
            LicenseGS jsonobj = JsonConvert.DeserializeObject<LicenseGS>(_json);
            if (Configs.licenseGS == null)
            {
                Configs.licenseGS = new LicenseGS();
                Configs.licenseGS.GenerateLic();
                Configs.licenseGS = jsonobj;
            }
            else
            {
                Configs.licenseGS = jsonobj;
            }
            ConfigBase.License_GS = Configs.licenseGS;
            SaveConfigs();
        }

        /// <summary>
        /// Yields items straight from the live list. Adding or removing a configuration while this
        /// enumerator is in use makes List throw InvalidOperationException.
        /// </summary>
        public IEnumerator<Config> GetEnumerator()
        {
            foreach (var item in Configs.configs)
            {
                yield return item;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// I hope you don't leave the list. this is a reference to the system instance.
        /// </summary>
        public List<Config> ToList()
        {
            return Configs.configs;
        }

        public int Count()
        {
            return Configs.configs.Count;
        }
        
        /// <summary>
        /// These setters don't serialize the whole object. Each one passes only its own field name
        /// and value to UPDATE_CouchValue, so pending item changes are not written by them.
        /// </summary>
        public int MaximLogJobs { 
			get { return Configs.max_log_jobs; } 
			set {
				Configs.max_log_jobs = value;
				couchDB.UPDATE_CouchValue(NameDocument_Config,"max_log_jobs", value);
		}}
		
		public string PathTemps { 
			get { return Configs.path_temps; } 
			set {
				Configs.path_temps = value;
				couchDB.UPDATE_CouchValue(NameDocument_Config,"path_temps", value);
		}}

        public string Language
        {
            get { return Configs.language; }
            set
            {
                Configs.language = value;
                couchDB.UPDATE_CouchValue(NameDocument_Config, "language", value);
            }
        }
        public bool ActiveLogs
        {
            // Each read queries the database again and caches the result in Configs. A failed
            // query therefore reports false and overwrites the in-memory value.
            get { Configs.active_logs = GetActiveLogs(); return Configs.active_logs; }
            set
            {
                Configs.active_logs = value;
                couchDB.UPDATE_CouchValue(NameDocument_Config, "active_logs", value);
            }
        }

        /// <summary>
        /// Reads active_logs from the first row of the ConfigBase view. Any exception, such as no
        /// rows, no such field or unparsable JSON, leaves the result false.
        /// </summary>
        private bool GetActiveLogs()
        {
            bool b_active = false;
            try
            {
                dynamic view = JsonConvert.DeserializeObject(couchDB.GetJson_ViewDoc("ConfigBase", ""));
                b_active = view.rows[0].value.active_logs;
                view = null;
            }
            catch
            {
            }
            return (b_active);
        }
        /// <summary>
        /// With a blank name, the id comes from last_index: for example, last_index 3 gives
        /// "Config_3" and the counter becomes 4. The counter also rises when a name is given.
        /// Returns the new item's index; nothing is saved until SaveConfigs.
        /// </summary>
        public int AddItem(string name = "")
        {
            Config newCfg = new Config();
            // Like a loaded configuration, a new one has its first client.
            newCfg.clients.Add(new Client());
            if (name == "")
            {
                newCfg.id = String.Format("Config_{0}", Configs.last_index);
            }
            else
            {
                newCfg.id = name;
            }
            Configs.last_index++;
            Configs.configs.Add(newCfg);
            return Configs.configs.Count - 1;
        }
        /// <summary>
        /// The JSON round trip makes a deep copy, so the new configuration shares no client objects
        /// with its source. An out-of-range index returns -1 and leaves last_index unchanged.
        /// </summary>
        public int CopyItem(int index, string name = "")
        {
            if ((index < 0) || (index >= Configs.configs.Count))
                return -1;
            Config copyCfg = Configs.configs.ElementAt(index);
            Config newCfg = JsonConvert.DeserializeObject<Config>(JsonConvert.SerializeObject(copyCfg));
            if (name == "")
            {
                newCfg.id = String.Format("Config_{0}", Configs.last_index);
            }
            else
            {
                newCfg.id = name;
            }
            Configs.last_index++;
            Configs.configs.Add(newCfg);
            return Configs.configs.Count - 1;
        }

        /// <summary>
        /// An out-of-range index is ignored. As with the other item methods, the change stays in
        /// memory until SaveConfigs.
        /// </summary>
        public void RemoveItem(int index)
        {
            if ((index < 0) || (index >= Configs.configs.Count))
                return;
            Configs.configs.RemoveAt(index);
        }
        /// <summary>
        /// Removes only the first configuration whose id matches. An unknown name changes nothing.
        /// </summary>
        public void RemoveItem(string itemName)
        {
            int index = Configs.configs.FindIndex(x => x.id == itemName);
            if (index >= 0)
            {
                Configs.configs.RemoveAt(index);
            }
        }

        /// <summary>
        /// Maps each row key of the Schemes view to its value. A duplicate key makes Add throw; the
        /// exception is caught, so only the pairs added before it are returned.
        /// </summary>
        public Dictionary<string, string> GetSchemes()
        {
            Dictionary<string, string> dSchemes = new Dictionary<string, string>();
            try
            {
                dynamic view = JsonConvert.DeserializeObject(couchDB.GetJson_ViewDoc("Schemes", ""));
                for (int i = 0; i < view.rows.Count; i++)
                {
                    string k = (string)view.rows[i].key;
                    string v = (string)view.rows[i].value;
                    dSchemes.Add(k, v);
                }
                view = null;
            }
            catch
            {
            }
            return (dSchemes);
        }

        public string GetContentDocument(string _name)
        {

            return couchDB.Get_Couch_content(_name);
        }

        /// <summary>
        /// Replaces the entire Configs object, including colors, license and counters, and then
        /// saves. Any exception returns -1, otherwise 0. If the save throws, the new object is
        /// already in place in memory.
        /// </summary>
        public int InportConfig(string _json, bool _overwriteExisting)
        {
            int returnParam = 0;
            try
            {
                Configs c = JsonConvert.DeserializeObject<Configs>(_json);
                Configs = c;
                SaveConfigs();
            }
            catch
            {
                returnParam = -1;
            }
            return returnParam;
        }

        /// <summary>
        /// For PPF or separated TIFF input, compared without regard to case, PDF preview is turned
        /// off and its path cleared, unless ConfigBase.light_version is set. Nothing is saved here.
        /// </summary>
        public void SetConfigsByVersion()
        {
            Configs.configs.ForEach(c => {
                if ((c.input_format.ToUpper() == "PPF") || (c.input_format.ToUpper() == "SEPARATED TIFF"))
                {
                    if (!ConfigBase.light_version)
                    {
                        c.pdf4preview = false;
                        c.pdf4preview_path = "";
                    }
                }
            });
        }
        #endregion
    }
}

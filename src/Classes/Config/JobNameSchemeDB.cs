using DraviTix.Models;
using MyDataBase;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace DraviTix.Classes.Config
{
    /// <summary>
    /// The name schemes and the colour aliases, kept in the document "schemes" of the database.
    /// </summary>
    class JobNameSchemeDB
    {
        private String NameDB = "inkzone_sliced_jobs";
        private String NameDocument_Schemes = "schemes";
        private JobNameSchemes Schemes = new JobNameSchemes();

        private CouchDB couchDB;

        public JobNameSchemeDB()
        {
            couchDB = new CouchDB(ConfigBase.IPAddress, ConfigBase.Port, NameDB);
            couchDB.CheckInsert_Design();

            string result = couchDB.Get_Couch_content(NameDocument_Schemes);
            if (result != "")
            {
                Schemes = JsonConvert.DeserializeObject<JobNameSchemes>(result);
            }
            Schemes._id = NameDocument_Schemes;
            if (Schemes.schemes == null)
                Schemes.schemes = new List<JobNameScheme>();
            if (Schemes.color_map == null)
                Schemes.color_map = new ColorMap();
            // The built-in scheme takes the whole file name as the job name.
            if (Schemes.schemes.Count == 0)
            {
                Schemes.schemes.Add(new JobNameScheme
                {
                    id = "Default",
                    name_format = "%JOBNAME%",
                    front_def = "Front",
                    back_def = "Back",
                    is_default = true,
                    can_be_deleted = false
                });
            }
        }

        public ColorMap ColorMap => Schemes.color_map;

        public int Count()
        {
            return Schemes.schemes.Count;
        }

        /// <summary>
        /// The scheme at this index, or null outside the list.
        /// </summary>
        public JobNameScheme ElementAt(int index)
        {
            if ((index < 0) || (index >= Schemes.schemes.Count))
                return null;
            return Schemes.schemes[index];
        }

        /// <summary>
        /// This is the live list, shared with ConfigBase.Schemes once the page saves.
        /// </summary>
        public List<JobNameScheme> ToList()
        {
            return Schemes.schemes;
        }

        public int AddItem(string name = "")
        {
            JobNameScheme newScheme = new JobNameScheme();
            newScheme.id = name == "" ? String.Format("Scheme_{0}", Schemes.last_index) : name;
            Schemes.last_index++;
            Schemes.schemes.Add(newScheme);
            return Schemes.schemes.Count - 1;
        }

        /// <summary>
        /// Adds an independent copy under a new id; -1 for an index outside the list.
        /// </summary>
        public int CopyItem(int index, string name = "")
        {
            JobNameScheme source = ElementAt(index);
            if (source == null)
                return -1;
            JobNameScheme newScheme = JsonConvert.DeserializeObject<JobNameScheme>(JsonConvert.SerializeObject(source));
            newScheme.id = name == "" ? String.Format("Scheme_{0}", Schemes.last_index) : name;
            newScheme.is_default = false;
            newScheme.can_be_deleted = true;
            Schemes.last_index++;
            Schemes.schemes.Add(newScheme);
            return Schemes.schemes.Count - 1;
        }

        /// <summary>
        /// A scheme that cannot be deleted, or an index outside the list, is left alone.
        /// </summary>
        public void RemoveItem(int index)
        {
            JobNameScheme scheme = ElementAt(index);
            if (scheme != null && scheme.can_be_deleted)
                Schemes.schemes.RemoveAt(index);
        }

        public void SaveSchemes()
        {
            String json = JsonConvert.SerializeObject(Schemes);
            if (couchDB.UPDATE_Couch(json, NameDocument_Schemes) == "")
            {
                couchDB.PUT_Couch(json, NameDocument_Schemes);
            }
        }

        public string Serialized()
        {
            return JsonConvert.SerializeObject(Schemes);
        }

        /// <summary>
        /// Takes the schemes of an export; with overwrite a scheme of the same id is replaced,
        /// without it kept. Returns -1 when the text cannot be read.
        /// </summary>
        public int InportSchema(string _json, bool _overwriteExisting)
        {
            try
            {
                JobNameSchemes imported = JsonConvert.DeserializeObject<JobNameSchemes>(_json);
                foreach (JobNameScheme scheme in imported.schemes ?? new List<JobNameScheme>())
                {
                    int i = Schemes.schemes.FindIndex(s => s.id == scheme.id);
                    if (i < 0)
                        Schemes.schemes.Add(scheme);
                    else if (_overwriteExisting)
                        Schemes.schemes[i] = scheme;
                }
                Schemes.last_index = Math.Max(Schemes.last_index, imported.last_index);
                if (imported.color_map != null && _overwriteExisting)
                    Schemes.color_map = imported.color_map;
                SaveSchemes();
            }
            catch (Exception ex)
            {
                LogFiles.SaveLogFile("import schemes: " + ex.Message, LogFiles.LOG_FAILED);
                return -1;
            }
            return 0;
        }
    }
}

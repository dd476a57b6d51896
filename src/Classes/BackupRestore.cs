/*
 * Backs up configuration, job-name schemes and stored jobs into a zip archive, and restores them
 * from one. CreateZip writes one text entry per selected section, each holding the JSON produced
 * by an export helper. It then reports the outcome to an embedded browser. RestoreZip opens the
 * archive and hands it to RestoreZipFiles, which reads each selected entry and passes its text to
 * the matching import helper. Jobs travel as a JSON list of stJob values: ExportJobs gathers job
 * and log documents with their attachments from CouchDB, and ImportJobs writes them back document
 * by document.
 */
using CefSharp.WinForms;
using DraviTix.Classes.Config;
using DraviTix.Forms;
using DraviTix.Models;
using MyDataBase;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace DraviTix.Classes
{
    /// <summary>
    /// Holds no state; each call builds its own database helpers, so calls do not depend on each
    /// other.
    /// </summary>
    public class BackupRestore
    {
        //nombre de los directorios de los archivos
        private const string ZipEntry_config = "configs";
        /// <summary>
        /// These entry names are written by CreateZip and looked up by RestoreZipFiles. An archive
        /// that lacks a requested name makes GetEntry return null, and opening that entry throws,
        /// so the restore returns false.
        /// </summary>
        private const string ZipEntry_scheme = "schemes";
        private const string ZipEntry_jobs = "jobs";

        /// <summary>
        /// Returns true only if every selected section was exported and written without an
        /// exception; the same value is posted to the browser when one is given.
        /// </summary>
        public bool CreateZip(ChromiumWebBrowser chromeBrowser, string _pathZip, bool _config, bool _scheme, bool _jobs)
        {
            bool ret = true;
            //si existe el ZipFile lo borramos
            if (File.Exists(_pathZip))
            {
                // ZipArchiveMode.Create needs a path that does not exist yet, so any earlier
                // backup at this path is removed first.
                Tools.FileDelete(_pathZip);
            }

            // The using block closes the archive before the result is posted, so a listener sees a
            // finished file on disk.
            using (ZipArchive zFile = ZipFile.Open(_pathZip, ZipArchiveMode.Create))
            {
                try
                {
                    // Configuration is exported before the _config flag is checked, so a failure
                    // here fails the whole backup even when only schemes or jobs were asked for.
                    string sJson = ExportConfig();

                    if (_config)
                    { //salvar la configuracion
                        using (StreamWriter writer = new StreamWriter(zFile.CreateEntry(ZipEntry_config).Open()))
                        {
                            writer.Write(sJson);
                        }
                    }

                    if (_scheme)
                    { //salvar los esquemas
                        sJson = ExportScheme();
                        using (StreamWriter writer = new StreamWriter(zFile.CreateEntry(ZipEntry_scheme).Open()))
                        {
                            writer.Write(sJson);
                        }

                    }
                    if (_jobs)
                    { //salvar los jobs
                        // ExportJobs rethrows any database error, which lands in the catch below.
                        sJson = ExportJobs("127.0.0.1", "5984");

                        using (StreamWriter writer = new StreamWriter(zFile.CreateEntry(ZipEntry_jobs).Open()))
                        {
                            writer.Write(sJson);
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Entries written before the failure stay in the archive, so a partial zip
                    // remains at _pathZip while false is returned.
                    ret = false;
                }
            }

            if (chromeBrowser != null)
                CefObjectTools.PostMessage(chromeBrowser, "izplot/ResultBackup", "1", ret);

            return ret;
        }

        /// <summary>
        /// A missing or unreadable file makes ZipFile.Open throw; that exception is not caught here
        /// and reaches the caller.
        /// </summary>
        public bool RestoreZip(ChromiumWebBrowser chromeBrowser, string _pathZip, bool _config, bool _scheme, bool _jobs)
        {
            bool ret = false;

            using (ZipArchive zp = ZipFile.Open(_pathZip, ZipArchiveMode.Read))
            {
                if (zp == null)
                {
                    ret = false;
                    return ret;
                }

                ret = RestoreZipFiles(chromeBrowser, zp, _config, _scheme, _jobs);
            }

            return ret;
        }

        /// <summary>
        /// Sections are restored in the order configuration, schemes, jobs. A failure in a later
        /// section leaves the earlier imports applied while the method returns false.
        /// </summary>
        private bool RestoreZipFiles(ChromiumWebBrowser chromeBrowser, ZipArchive zp, bool _config, bool _scheme, bool _jobs)
        {
            try
            {
                string sJson;

                //la configuracion
                if (_config)
                {
                    using (StreamReader reader = new StreamReader(zp.GetEntry(ZipEntry_config).Open()))
                    {
                        sJson = reader.ReadToEnd();
                        ImportConfig(sJson);
                    }
                }
                //los esquemas
                if (_scheme)
                {
                    using (StreamReader reader = new StreamReader(zp.GetEntry(ZipEntry_scheme).Open()))
                    {
                        sJson = reader.ReadToEnd();
                        ImportScheme(sJson);
                    }
                }

                if (_jobs)
                {
                    //los jobs
                    using (StreamReader reader = new StreamReader(zp.GetEntry(ZipEntry_jobs).Open()))
                    {
                        sJson = reader.ReadToEnd();
                        // ImportJobs names the jobs it could not store; any of them fails the
                        // restore.
                        if (ImportJobs(sJson, "127.0.0.1", "5984") != "")
                            return false;
                    }
                }
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Passes the scheme JSON straight to JobNameSchemeDB; any exception it raises fails the
        /// restore.
        /// </summary>
        private void ImportScheme(string sJson)
        {
            JobNameSchemeDB _db = new JobNameSchemeDB();
            _db.InportSchema(sJson, true);
        }

        /// <summary>
        /// Produces the text stored under the schemes entry.
        /// </summary>
        private string ExportScheme()
        {
            JobNameSchemeDB _db = new JobNameSchemeDB();
            return _db.Serialized();
        }

        /// <summary>
        /// Passes the configuration JSON straight to ConfigDB.
        /// </summary>
        private void ImportConfig(string sJson)
        {
            ConfigDB _db = new ConfigDB();
            _db.InportConfig(sJson, true);

        }

        /// <summary>
        /// Produces the text stored under the configs entry; CreateZip calls this on every backup.
        /// </summary>
        private string ExportConfig()
        {
            ConfigDB _db = new ConfigDB();
            return _db.Serialized();
        }

        /// <summary>
        /// One attachment of a stored document: the id of the document it belongs to, the
        /// attachment name and its raw bytes, which Json.NET writes as base64 text.
        /// </summary>
        public struct stImages
        {
            public string job;
            public string name;
            public byte[] data;
        };
        /// <summary>
        /// One exported document: its full JSON text as read from the database, plus the
        /// attachments to upload again on import.
        /// </summary>
        public struct stJob
        {
            public string jobData;
            public List<stImages> imgData;
        };
        /// <summary>
        /// Returns an empty string when every document was stored. Otherwise each failed document
        /// adds "job: &lt;message&gt; ### ". Two failures give "job: A ### job: B ### ". An error
        /// outside the loop replaces all of that with "main: &lt;message&gt;".
        /// </summary>
        private string ImportJobs(string json, string _address, string _port)
        {
            string ret = "";

            List<stJob> jobs = new List<stJob>();
            try
            {
                // If the JSON is the literal null, jobs becomes null and the foreach throws, which
                // is reported under "main:".
                jobs = JsonConvert.DeserializeObject<List<stJob>>(json);

                using (CouchDB _couch = new CouchDB(_address, _port, "inkzone_sliced_jobs"))
                {
                    foreach (var job in jobs)
                    {
                        try
                        {
                            // The document type is chosen from text markers in the raw JSON, in
                            // this order: the preview type first, then "InputType" for normal
                            // jobs, and anything else as a log. Each marker counts only when it is
                            // found after the first character.
                            if (job.jobData.IndexOf("TypeDoc") > 0 && job.jobData.IndexOf("PDF4Preview".ToLower()) > 0)
                            {
                                PDF4Preview obj = JsonConvert.DeserializeObject<PDF4Preview>(job.jobData);

                                // An empty revision is taken to mean the document is not in the
                                // database yet, so it is created with PUT; otherwise it is sent
                                // with POST under the same id.
                                if (_couch.Get_Couch_rev(obj._id, false) == "")
                                {
                                    _couch.PUT_Couch(JsonConvert.SerializeObject(obj), obj._id);
                                }
                                else
                                {
                                    _couch.POST_Couch(JsonConvert.SerializeObject(obj), obj._id);
                                }

                                continue;
                            }

                            //el job normal
                            if (job.jobData.IndexOf("InputType") > 0)
                            {
                                // The job is read as PPF_db and stored in the form returned by
                                // ToPPF, not as the raw text from the backup.
                                using (PPF_db job_db = JsonConvert.DeserializeObject<PPF_db>(job.jobData))
                                {
                                    if (_couch.Get_Couch_rev(job_db._id, false) == "")
                                    {
                                        _couch.PUT_Couch(JsonConvert.SerializeObject(job_db.ToPPF()), job_db._id);
                                    }
                                    else
                                    {
                                        _couch.POST_Couch(JsonConvert.SerializeObject(job_db.ToPPF()), job_db._id);
                                    }
                                }

                                // Attachments are uploaded after the document is written. A null
                                // imgData throws here and counts as a failure for this document
                                // only.
                                foreach (var img in job.imgData)
                                {
                                    _couch.PNG_Couch(img.job, img.name, img.data);
                                }

                                continue;
                            }

                            //si no es nada, es un log
                            {
                                // Everything without the earlier markers is stored as
                                // LogsDocWrite.
                                LogsDocWrite job_db = JsonConvert.DeserializeObject<LogsDocWrite>(job.jobData);
                                if (_couch.Get_Couch_rev(job_db._id, false) == "")
                                {
                                    _couch.PUT_Couch(JsonConvert.SerializeObject(job_db), job_db._id);
                                }
                                else
                                {
                                    _couch.POST_Couch(JsonConvert.SerializeObject(job_db), job_db._id);
                                }

                                foreach (var img in job.imgData)
                                {
                                    _couch.PNG_Couch(img.job, img.name, img.data);
                                }
                            }
                            //fin de la insercion del job
                        }
                        catch (Exception exSave)
                        {
                            // Catching per document lets the remaining documents still be
                            // imported.
                            ret += string.Format("job: {0} ### ", exSave.Message);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                ret = "main: " + ex.Message;
            }

            return ret;
        }
        /// <summary>
        /// Returns a JSON list of stJob in which each job is followed directly by its log document
        /// when the job names one.
        /// </summary>
        private string ExportJobs(string _address, string _port)
        {
            List<stJob> jobs = new List<stJob>();
            using (CouchDB _couch = new CouchDB(_address, _port, "inkzone_sliced_jobs"))
            {
                try
                {
                    dynamic objJob = JsonConvert.DeserializeObject(_couch.GetJson_ViewDoc("Jobs", ""));
                    var objLog = JsonConvert.DeserializeObject(_couch.GetJson_ViewDoc("Logs", ""));

                    for (int i = 0; i < objJob.rows.Count; i++)
                    {
                        // Each row of the "Jobs" view carries the ids of the job document and of
                        // its log.
                        string JobId = objJob.rows[i].value.JobID;
                        string LogId = objJob.rows[i].value.LogID;
                        string sJobData = _couch.Get_Couch_content(JobId);

                        stJob jobX;
                        jobX.jobData = sJobData;
                        jobX.imgData = new List<stImages>();

                        dynamic objJobData = JsonConvert.DeserializeObject(sJobData);
                        if ((objJobData._attachments) != null)
                        {
                            // Each attachment arrives as a JSON property whose text starts with
                            // its quoted name. The text between the first two quotes is taken as
                            // the name, so "page1.png": {...} gives page1.png. Entries where no
                            // name is found are skipped.
                            foreach (var img in objJobData._attachments)
                            {
                                string imgName = "";
                                string txt = img.ToString();
                                int p1 = txt.IndexOf('"');
                                if (p1 >= 0)
                                {
                                    int p2 = txt.IndexOf('"', p1 + 1);
                                    if (p2 > p1)
                                        imgName = txt.Substring(p1 + 1, p2 - p1 - 1);
                                }

                                if (imgName.Length > 0)
                                {
                                    stImages image;
                                    image.job = JobId;
                                    image.name = imgName;
                                    // The attachment bytes are requested with the document's id
                                    // and current revision.
                                    image.data = _couch.GetAttachmentRequest(objJobData._id.ToString(), objJobData._rev.ToString(), imgName);
                                    jobX.imgData.Add(image);
                                }
                            }
                        }
                        jobs.Add(jobX);


                        // A job whose LogID is empty adds no log entry.
                        if (LogId.Length > 0)
                        {
                            string sLogData = _couch.Get_Couch_content(LogId);

                            stJob logX;
                            logX.jobData = sLogData;
                            logX.imgData = new List<stImages>();

                            dynamic objLogData = JsonConvert.DeserializeObject(sLogData);
                            if ((objLogData._attachments) != null)
                            {
                                foreach (var img in objLogData._attachments)
                                {
                                    string imgName = "";
                                    string txt = img.ToString();
                                    int p1 = txt.IndexOf('"');
                                    if (p1 >= 0)
                                    {
                                        int p2 = txt.IndexOf('"', p1 + 1);
                                        if (p2 > p1)
                                            imgName = txt.Substring(p1 + 1, p2 - p1 - 1);
                                    }

                                    if (imgName.Length > 0)
                                    {
                                        stImages image;
                                        // Log attachments are filed under the log document's id,
                                        // so on import they are uploaded to the log, not to the
                                        // job.
                                        image.job = objLogData._id;
                                        image.name = imgName;
                                        image.data = _couch.GetAttachmentRequest(objLogData._id.ToString(), objLogData._rev.ToString(), imgName);

                                        logX.imgData.Add(image);
                                    }
                                }
                            }
                            jobs.Add(logX);
                        }

                        //limpiando
                        objJobData = null;
                    }

                    //limpiando
                    objJob = null;
                }
                catch
                {
                    // Any failure while reading the database ends the export and is passed on,
                    // so CreateZip reports the backup as failed.
                    throw;
                }
            }

            // The list is serialized only after every document has been read; any error before
            // this point is rethrown instead of producing partial output.
            return JsonConvert.SerializeObject(jobs);
        }

        private void InportLogs(string sJson)
        {
            LogsDocDB _db = new LogsDocDB();
            _db.InportLogs(sJson, true);

        }

        private string ExportLogs()
        {
            LogsDocDB _db = new LogsDocDB();
            return _db.Serialized();
        }
    }
}

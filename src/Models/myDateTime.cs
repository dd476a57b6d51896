/*
 * Keeps a history of job log entries in memory and in a CouchDB database. myDateTime stores a
 * timestamp as separate integer fields, and LogsDoc extends the posted LogsDocWrite shape with the
 * config and scheme objects it was built from. LogsDocDB loads the newest entries from a view when
 * constructed, trims the list to 200 by date, and deletes the others from the database. NewLogs
 * creates or updates an entry from a message and writes it at once, while GetLogsJson and
 * InportLogs export and merge whole lists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Newtonsoft.Json;

namespace DraviTix.Models
{
    /// <summary>
    /// Each date part is a plain integer property, so the JSON holds them by name; getDateTime
    /// rebuilds a DateTime with unspecified kind.
    /// </summary>
    public  class myDateTime
    {
        /// <summary>
        /// Takes the local clock time to the millisecond; anything finer than a millisecond is
        /// dropped.
        /// </summary>
        public myDateTime()
        {
            DateTime dt = DateTime.Now;
            this.year = dt.Year;
            this.month = dt.Month;
            this.day = dt.Day;
            this.hour = dt.Hour;
            this.minute = dt.Minute;
            this.second = dt.Second;
            this.milliseconds = dt.Millisecond;
        }
        public myDateTime(DateTime dt)
        {
            this.year = dt.Year;
            this.month = dt.Month;
            this.day = dt.Day;
            this.hour = dt.Hour;
            this.minute = dt.Minute;
            this.second = dt.Second;
            this.milliseconds = dt.Millisecond;
        }

        public int year { get; set; }
        public int month { get; set; }
        public int day { get; set; }
        public int hour { get; set; }
        public int minute { get; set; }
        public int second { get; set; }
        public int milliseconds { get; set; }

        /// <summary>
        /// The DateTime constructor throws ArgumentOutOfRangeException if the fields form no valid
        /// date, e.g. month 4 with day 31, which can happen when the fields are set one by one or
        /// come from JSON.
        /// </summary>
        public DateTime getDateTime()
        {
            return new DateTime(this.year, this.month, this.day, this.hour, this.minute, this.second, this.milliseconds);
        }
    }
    /// <summary>
    /// Front and back lists of string arrays, carried with a log entry unchanged.
    /// </summary>
    public class RgbColors
    {
        public List<string[]> front = new List<string[]>();
        public List<string[]> back = new List<string[]>();
    }
    /// <summary>
    /// The shape that is posted to the database: it keeps only the config and scheme names, taken
    /// from their id.
    /// </summary>
    internal class LogsDocWrite
    {
        public string _id { get; set; } 
        public string type { get; set; }
        public string job_name { get; set; }
        public myDateTime date_time { get; set; }
        public string info { get; set; }
        public string status { get; set; }
        public string errors { get; set; }
        public string  config_name { get; set; }
        public string scheme_name { get; set; }
        public RgbColors rgb_colors { get; set; }
        public string client_name { get; set; }
        public string client_ip { get; set; }
 
        public LogsDocWrite(string _messageType, string _id, string _job_name, myDateTime _time, string _info, string _status, string _error, Config _config, JobNameScheme _scheme, RgbColors _rgb_colors, string _client_name, string _client_ip)
        {
            this.type = _messageType;
            this._id =_id;
            this.job_name = _job_name;
            this.date_time = _time;
            this.info = _info;
            this.status = _status;
            this.errors = _error;
            // The ?. operator turns a missing config or scheme into a null name instead of an
            // exception.
            this.config_name = _config?.id;
            this.scheme_name = _scheme?.id;
            this.rgb_colors = _rgb_colors;
            this.client_name = _client_name;
            this.client_ip = _client_ip;
        }
    }
    /// <summary>
    /// The config and scheme objects are private properties, which Json.NET skips by default, so
    /// only the names from the base class are serialized; _attachments is an untyped public object.
    /// </summary>
    internal class LogsDoc: LogsDocWrite
    {
        private Config cfg { get; set; }
        private JobNameScheme sch { get; set; }
        public Object _attachments { get; set; }

        /// <summary>
        /// Sets the same fields as the base constructor again and also keeps the config and scheme
        /// objects.
        /// </summary>
        public LogsDoc(string _messageType, string _id, string _job_name, myDateTime _time, string _info, string _status, string _error, Config _config, JobNameScheme _scheme, RgbColors _rgb_colors, string _client_name, string _client_ip) : base(_messageType, _id, _job_name, _time, _info, _status, _error, _config, _scheme, _rgb_colors, _client_name, _client_ip)
        {
            this.type = _messageType;
            this._id = _id;
            this.job_name = _job_name;
            this.date_time = _time;
            this.info = _info;
            this.status = _status;
            this.errors = _error;
            this.cfg = _config;
            this.sch = _scheme;
            this.config_name = _config?.id;
            this.scheme_name = _scheme?.id; ;
            this.rgb_colors = _rgb_colors;
            this.client_name = _client_name;
            this.client_ip = _client_ip;
        }

        /// <summary>
        /// Builds the write form so that the private config and scheme objects and the attachments
        /// are left out of the posted JSON. The names are the entry's own, so an entry read from
        /// the database or imported, with no config or scheme object, keeps them.
        /// </summary>
        public LogsDocWrite GetBase()
        {
            return new LogsDocWrite(this.type, this._id, this.job_name, this.date_time, this.info, this.status, this.errors, this.cfg, this.sch, this.rgb_colors, this.client_name, this.client_ip) { config_name = this.config_name, scheme_name = this.scheme_name };
        }
    }

    internal class LogsDocDB
    {
        /// <summary>
        /// Matches one row of a CouchDB view result, with the stored log entry in value.
        /// </summary>
        private struct row
        {
            public string id;
            public string key;
            public LogsDoc value;
        }
        /// <summary>
        /// Matches a CouchDB view reply: the total row count, the offset and the rows.
        /// </summary>
        private struct stCouchLogs
        {
            public int total_rows;
            public int offset;
            public List<row> rows;
        }

        private MyDataBase.CouchDB Couch;

        private string NameDB = "inkzone_sliced_jobs";

        /// <summary>
        /// The in-memory history; ReadAllLogs may replace it with a new list, so callers should not
        /// hold on to an old reference.
        /// </summary>
        public List<LogsDoc> Logs = new List<LogsDoc>();
 

        public LogsDocDB()
        {
            // Connection settings come from ConfigBase, and the constructor loads and prunes right
            // away, so creating this object already reads from and may delete in the database.
            this.Couch = new MyDataBase.CouchDB(Classes.Config.ConfigBase.IPAddress, Classes.Config.ConfigBase.Port, this.NameDB);
            this.RefreshFromCouch();
        }

        /// <summary>
        /// Reading comes first so that pruning works on the freshly loaded list.
        /// </summary>
        public void RefreshFromCouch()
        {
            this.ReadAllLogs();
            this.DeleteOldAllLogs(200);
        }

        void ReadAllLogs()
        {
            try
            {
                Stopwatch stopWatch = new Stopwatch();
                stopWatch.Start();
                // Requests the Logs view newest first, at most MaxLogJobs rows; an empty reply
                // clears the history.
                string json = this.Couch.GetJson_ViewDoc("Logs", $"descending=true&limit={Classes.Config.ConfigBase.MaxLogJobs}");
                if(json == string.Empty)
                {
                    this.Logs.Clear();
                    return;
                }
                // If the reply has no rows, Select throws, the catch writes the message to the log
                // file, and the previous list stays.
                stCouchLogs obj = JsonConvert.DeserializeObject<stCouchLogs>(json);
                this.Logs = obj.rows.Select(x => x.value).ToList();
                stopWatch.Stop();
                var millis = stopWatch.Elapsed.TotalMilliseconds;
             }
            catch (Exception ex)
            {
                Classes.LogFiles.SaveLogFile("read logs: " + ex.Message, Classes.LogFiles.LOG_FAILED);
            }
        }

        /// <summary>
        /// Keeps the _maxLogRemain newest entries and deletes every later one from both the
        /// database and Logs; e.g. 230 entries with 200 kept deletes 30.
        /// </summary>
        void DeleteOldAllLogs(int _maxLogRemain)
        {
            // The sort works on a copy, so removing from Logs inside the loop is safe; a null date
            // sorts below every date, so undated entries land at the end and are deleted first.
            List<LogsDoc> logs = Logs.OrderByDescending(t => t.date_time?.getDateTime()).Select(x => x).ToList();
            for (int i = _maxLogRemain; i < logs.Count; i++)
            {
                this.Couch.DELETE_doc(logs[i]._id, "");
                Logs.Remove(logs[i]);
            }
        }
        
        /// <summary>
        /// Only an id present in the list causes a database delete; unknown ids do nothing.
        /// </summary>
        public void DeleteLog(string _id)
        {
            int idx = Logs.FindIndex(dc => dc._id == _id);
            if (idx >= 0)
            {
                this.Couch.DELETE_doc(_id, "");
                Logs.Remove(Logs[idx]);
            }
        }
        /// <summary>
        /// Posts the write form under the entry id with the name load_update_log; an empty reply
        /// leads to a PUT of the same JSON under that id. Exceptions are written to the log file,
        /// not thrown.
        /// </summary>
        public void WriteDoc(LogsDoc _log)
        {
            try
            {
                if (this.Couch == null)
                    return;
                string post_json = JsonConvert.SerializeObject(_log.GetBase());
                string res = this.Couch.POST_Couch_UpdatesDoc(_log._id, "load_update_log", post_json);
                if (res == "")
                    this. Couch.PUT_Couch(post_json, _log._id, "");
            }
            catch(Exception ex)
            {
                Classes.LogFiles.SaveLogFile(ex.Source + " # " + ex.Message, Classes.LogFiles.LOG_FAILED);
            }
        }

        /// <summary>
        /// A new id gives an entry with info "start", the current local time and the message text
        /// in errors. A known id updates type, status, errors, info and the config, scheme, color
        /// and client fields in place, while job_name and date_time keep their first values. In
        /// both cases the entry is written to the database and returned.
        /// </summary>
        public LogsDoc NewLogs(Classes.myMessage sMess)
        {
            
            int i = Logs.FindIndex(x => x._id == sMess.id);
            LogsDoc newDoc;
            if (i < 0)
            {
                newDoc = new LogsDoc(Enum.GetName(typeof(Classes.myMessage.MessageType), sMess.messageType), sMess.id, sMess.job_name, new myDateTime(), "start", Enum.GetName(typeof(Classes.myMessage.ActionType), sMess.actionType), sMess.message, sMess.config, sMess.scheme, sMess.rgb_colors, sMess.client_name, sMess.client_ip);
                Logs.Add(newDoc);
            }
            else
            {
                newDoc = Logs[i];
                newDoc.type = Enum.GetName(typeof(Classes.myMessage.MessageType), sMess.messageType);
                newDoc.errors = sMess.message;
                // On an update, info holds the config and scheme ids joined by ###.
                newDoc.info = $"{sMess.config.id}###{sMess.scheme.id}";
                newDoc.status = Enum.GetName(typeof(Classes.myMessage.ActionType), sMess.actionType);
                newDoc.config_name = sMess.config.id;
                newDoc.scheme_name = sMess.scheme.id;
                newDoc.rgb_colors = sMess.rgb_colors;
                newDoc.client_name = sMess.client_name;
                newDoc.client_ip = sMess.client_ip;
                Logs[i] = newDoc;
            }
            // This line goes to the log file before the database write, so it appears even when
            // the write fails.
            Classes.LogFiles.SaveLogFile($"write log: {newDoc.job_name}; {newDoc.status}; {newDoc.config_name}; {newDoc.scheme_name}", 2);
            this.WriteDoc(newDoc);
            return newDoc;
        }

        /// <summary>
        /// Serializes the full LogsDoc list, _attachments included, in the form InportLogs reads
        /// back.
        /// </summary>
        public string GetLogsJson()
        {
            return JsonConvert.SerializeObject(this.Logs);
        }

        /// <summary>
        /// Gives the same JSON as GetLogsJson.
        /// </summary>
        public string Serialized()
        {
            return JsonConvert.SerializeObject(this.Logs);
        }

        /// <summary>
        /// Merges an exported list into the history and writes the new and the overwritten
        /// entries; returns how many were written, or -1 if the JSON cannot be read.
        /// </summary>
        public int InportLogs(string _json, bool _overwriteExisting)
        {
            int OK_cnt = 0;
            try
            {
                // Text that does not parse as a list ends in -1, and so does the JSON literal
                // null, because foreach then meets a null list.
                List<LogsDoc> imported_list = JsonConvert.DeserializeObject<List<LogsDoc>>(_json);
                foreach (LogsDoc job in imported_list)
                {
                    // Matches by _id, including entries added earlier in the same import. E.g.
                    // importing ids a and b into a history that holds a returns 1 without
                    // overwrite, since only b is written, and 2 with overwrite.
                    int i = this.Logs.FindIndex(el => el._id == job._id);
                    if (i >= 0)
                    {
                        if (_overwriteExisting)
                            this.Logs[i] = job;
                    }
                    else
                        this.Logs.Add(job);
                    // An existing entry that is not overwritten stays as stored.
                    if (i < 0 || _overwriteExisting)
                    {
                        this.WriteDoc(job);
                        OK_cnt++;
                    }
                }
            }
            catch
            {
                return -1;
            }
            return OK_cnt;
        }
    }
}

using DraviTix.Classes;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net;
using System.Text;

namespace MyDataBase
{
    /// <summary>
    /// Client of one CouchDB database, talking CouchDB's HTTP API at http://ip:port/dbName.
    /// Reads answer "" (or null for bytes) when the server does not have what was asked for.
    /// </summary>
    public class CouchDB : IDisposable
    {
        private const string DesignName = "DraviTix";
        private string urlDB;

        /// <summary>
        /// The one design document: the views the program reads and the update handler of the logs.
        /// </summary>
        private const string DesignJson = @"{
  ""_id"": ""_design/DraviTix"",
  ""language"": ""javascript"",
  ""views"": {
    ""Logs"": { ""map"": ""function (doc) { if (doc.type && doc.date_time) { emit(doc._id, doc); } }"" },
    ""ConfigBase"": { ""map"": ""function (doc) { if (doc._id === 'configs') { emit(doc._id, doc); } }"" },
    ""Schemes"": { ""map"": ""function (doc) { if (doc._id === 'schemes' && doc.schemes) { doc.schemes.forEach(function (s) { emit(s.id, s.name_format); }); } }"" },
    ""Jobs"": { ""map"": ""function (doc) { if (doc.InputType || doc.TypeDoc === 'pdf4preview') { emit(doc._id, { JobID: doc._id, LogID: doc.LogID || '' }); } }"" }
  },
  ""updates"": {
    ""load_update_log"": ""function (doc, req) { if (!doc) { return [null, '']; } var log = JSON.parse(req.body); for (var key in log) { if (key !== '_id' && key !== '_rev') { doc[key] = log[key]; } } return [doc, 'updated']; }""
  }
}";

        /// <summary>
        /// Creates the database when it is missing.
        /// </summary>
        public CouchDB(string _ip, string _port, string _dbName)
        {
            urlDB = $"http://{_ip}:{_port}/{_dbName}";
            if (Send("GET", "", null, null, out _) == 404)
            {
                Send("PUT", "", null, null, out _);
            }
        }

        public void Dispose()
        {
            urlDB = null;
        }

        #region Documents
        /// <summary>
        /// Stores the design document when it is missing; with _replaceChanged also when its views
        /// or handlers differ from the program's.
        /// </summary>
        public void CheckInsert_Design(bool _replaceChanged = true)
        {
            string stored = Get_Couch_content("_design/" + DesignName);
            if (stored == "")
            {
                PUT_Couch(DesignJson, "_design/" + DesignName);
                return;
            }
            JObject current = JObject.Parse(stored);
            JObject design = JObject.Parse(DesignJson);
            if (_replaceChanged && !(JToken.DeepEquals(current["views"], design["views"]) && JToken.DeepEquals(current["updates"], design["updates"])))
            {
                PUT_Couch(DesignJson, "_design/" + DesignName, (string)current["_rev"]);
            }
        }

        public void SET_RevLimit_Couch(int _limit)
        {
            SendText("PUT", "/_revs_limit", _limit.ToString(), out _);
        }

        public void Compact_Couch()
        {
            SendText("POST", "/_compact", "", out _);
        }

        /// <summary>
        /// The document's JSON, or "" when it does not exist.
        /// </summary>
        public string Get_Couch_content(string _id)
        {
            return SendText("GET", DocPath(_id), null, out string answer) == 200 ? answer : "";
        }

        /// <summary>
        /// The current revision, or "" when the document does not exist; _logMissing writes a
        /// missing document to the text log.
        /// </summary>
        public string Get_Couch_rev(string _id, bool _logMissing)
        {
            string content = Get_Couch_content(_id);
            if (content == "")
            {
                if (_logMissing)
                    LogFiles.SaveLogFile("couch: no document " + _id, LogFiles.LOG_INFO);
                return "";
            }
            return (string)JObject.Parse(content)["_rev"] ?? "";
        }

        /// <summary>
        /// The rows of a view of the design document as JSON, or "" on failure.
        /// </summary>
        public string GetJson_ViewDoc(string _view, string _query)
        {
            string path = $"/_design/{DesignName}/_view/{_view}" + (_query != "" ? "?" + _query : "");
            return SendText("GET", path, null, out string answer) == 200 ? answer : "";
        }

        /// <summary>
        /// Creates the document, or writes it over the revision given; returns the new revision or "".
        /// The id of the address wins over an "_id" in the JSON, as with CouchDB.
        /// </summary>
        public string PUT_Couch(string _json, string _id, string _rev = "")
        {
            JObject doc = JObject.Parse(_json);
            doc["_id"] = _id;
            if (_rev != "")
                doc["_rev"] = _rev;
            return NewRev(SendText("PUT", DocPath(_id), doc.ToString(Newtonsoft.Json.Formatting.None), out string answer), answer);
        }

        /// <summary>
        /// Writes the document over its current revision, or creates it.
        /// </summary>
        public string POST_Couch(string _json, string _id)
        {
            return PUT_Couch(_json, _id, Get_Couch_rev(_id, false));
        }

        /// <summary>
        /// Sends the JSON to an update handler of the design document; its answer, or "" when it
        /// stored nothing.
        /// </summary>
        public string POST_Couch_UpdatesDoc(string _id, string _handler, string _json)
        {
            int status = SendText("POST", $"/_design/{DesignName}/_update/{_handler}/{Uri.EscapeDataString(_id)}", _json, out string answer);
            return (status == 200 || status == 201) ? answer : "";
        }

        /// <summary>
        /// Writes over the current revision; "" when the document is missing.
        /// </summary>
        public string UPDATE_Couch(string _json, string _id)
        {
            string rev = Get_Couch_rev(_id, false);
            if (rev == "")
                return "";
            return UPDATE_Couch(_json, _id, rev);
        }

        /// <summary>
        /// Writes over the revision given; with _keepAttachments the stored attachments stay on
        /// the new revision. Returns the new revision, or "" on a conflict.
        /// </summary>
        public string UPDATE_Couch(string _json, string _id, string _rev, bool _keepAttachments = true)
        {
            JObject doc = JObject.Parse(_json);
            if (_keepAttachments)
            {
                string stored = Get_Couch_content(_id);
                if (stored != "" && JObject.Parse(stored)["_attachments"] != null)
                    doc["_attachments"] = JObject.Parse(stored)["_attachments"];
            }
            return PUT_Couch(doc.ToString(Newtonsoft.Json.Formatting.None), _id, _rev);
        }

        /// <summary>
        /// Sets one field of a stored document; nothing happens when the document is missing.
        /// </summary>
        public string UPDATE_CouchValue(string _docId, string _field, object _value)
        {
            string stored = Get_Couch_content(_docId);
            if (stored == "")
                return "";
            JObject doc = JObject.Parse(stored);
            doc[_field] = JToken.FromObject(_value);
            return PUT_Couch(doc.ToString(Newtonsoft.Json.Formatting.None), _docId);
        }

        /// <summary>
        /// Deletes the document at the revision given, "" for the current one.
        /// </summary>
        public void DELETE_doc(string _id, string _rev)
        {
            if (_rev == "")
                _rev = Get_Couch_rev(_id, false);
            SendText("DELETE", DocPath(_id) + "?rev=" + Uri.EscapeDataString(_rev), null, out _);
        }
        #endregion

        #region Attachments
        public byte[] GetAttachmentRequest(string _id, string _rev, string _name)
        {
            string path = DocPath(_id) + "/" + Uri.EscapeDataString(_name) + "?rev=" + Uri.EscapeDataString(_rev);
            return Send("GET", path, null, null, out byte[] answer) == 200 ? answer : null;
        }

        /// <summary>
        /// The zip of the sides as attachment "sides.zip"; returns the new revision.
        /// </summary>
        public string ZIP_Couch(string _id, byte[] _zip, string _rev)
        {
            return Attachment(_id, "sides.zip", "application/zip", _zip, _rev);
        }

        public string PNG_Couch(string _id, string _name, byte[] _png, string _rev = "")
        {
            return Attachment(_id, _name, "image/png", _png, _rev);
        }

        /// <summary>
        /// The image of one separation (or "ALL.PNG" for the side), named sheet_side_separation.png
        /// unless _keepName; returns the new revision.
        /// </summary>
        public string PNG_Couch(string _id, int _sheet, string _side, string _sepName, byte[] _png, bool _keepName, string _rev)
        {
            string name = _keepName ? _sepName : $"{_sheet}_{_side}_{_sepName}";
            if (!name.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
                name += ".png";
            return Attachment(_id, name, "image/png", _png, _rev);
        }

        /// <summary>
        /// Stores an attachment at the revision given, "" for the current one (a missing document is
        /// created); returns the new revision or "".
        /// </summary>
        private string Attachment(string _id, string _name, string _contentType, byte[] _data, string _rev)
        {
            if (_rev == "")
                _rev = Get_Couch_rev(_id, false);
            string path = DocPath(_id) + "/" + Uri.EscapeDataString(_name) + (_rev != "" ? "?rev=" + Uri.EscapeDataString(_rev) : "");
            int status = Send("PUT", path, _data, _contentType, out byte[] answer);
            return NewRev(status, Encoding.UTF8.GetString(answer));
        }
        #endregion

        #region HTTP
        private static string DocPath(string _id)
        {
            foreach (string prefix in new[] { "_design/", "_local/" })
            {
                if (_id.StartsWith(prefix))
                    return "/" + prefix + Uri.EscapeDataString(_id.Substring(prefix.Length));
            }
            return "/" + Uri.EscapeDataString(_id);
        }

        private static string NewRev(int _status, string _answer)
        {
            if (_status != 201 && _status != 202)
                return "";
            return (string)JObject.Parse(_answer)["rev"] ?? "";
        }

        private int SendText(string _method, string _path, string _json, out string _answer)
        {
            int status = Send(_method, _path, _json == null ? null : Encoding.UTF8.GetBytes(_json), "application/json", out byte[] answer);
            _answer = Encoding.UTF8.GetString(answer);
            return status;
        }

        /// <summary>
        /// One request; the HTTP status, or 0 when the server cannot be reached.
        /// </summary>
        private int Send(string _method, string _path, byte[] _body, string _contentType, out byte[] _answer)
        {
            _answer = new byte[0];
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(urlDB + _path);
                request.Method = _method;
                request.Proxy = null;
                request.Timeout = 60000;
                request.ServicePoint.Expect100Continue = false;
                if (_body != null)
                {
                    request.ContentType = _contentType;
                    request.ContentLength = _body.Length;
                    using (Stream stream = request.GetRequestStream())
                        stream.Write(_body, 0, _body.Length);
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    _answer = ReadAll(response);
                    return (int)response.StatusCode;
                }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse)
            {
                using (HttpWebResponse response = (HttpWebResponse)ex.Response)
                {
                    _answer = ReadAll(response);
                    return (int)response.StatusCode;
                }
            }
            catch (Exception ex)
            {
                LogFiles.SaveLogFile($"couch {_method} {urlDB}{_path}: {ex.Message}", LogFiles.LOG_FAILED);
                return 0;
            }
        }

        private static byte[] ReadAll(HttpWebResponse _response)
        {
            using (Stream stream = _response.GetResponseStream())
            using (MemoryStream memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }
        #endregion
    }
}

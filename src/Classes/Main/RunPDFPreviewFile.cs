/*
 * Publishes a PDF for preview: copies it into a dated folder and stores a PDF4Preview document
 * pointing at the copy in CouchDB. All work runs in the constructor, which sends Start, then
 * EndServer on success or EndError on any exception, and sets success. Exceptions are logged and
 * not rethrown. Nothing is sent for an incomplete file, since mm.id stays empty.
 */
using ImageMagick;
using DraviTix.Models;
using MyDataBase;
using Newtonsoft.Json;
using System;
using System.IO;

namespace DraviTix.Classes.Main
{
    class RunPDFPreviewFile : IDisposable
    {
        private CouchDB couchDB;
        /// <summary>
        /// True only after the copy and the document insert both succeeded.
        /// </summary>
        public bool success { get; private set; }

        public RunPDFPreviewFile(string pdfPath, Models.Config _config, JobNameScheme _scheme)
        {
            success = false;
            myMessage mm = new myMessage();
            mm.id = "";
            try
            {
                couchDB = new CouchDB(Config.ConfigBase.IPAddress, Config.ConfigBase.Port, "inkzone_sliced_jobs");
                couchDB.CheckInsert_Design(false);
                if (Tools.IsFileComplete(pdfPath))
                {
                    DateTime dt = DateTime.Now;
                    mm.messageType = myMessage.MessageType.previewLog;
                    mm.job_name = Path.GetFileNameWithoutExtension(pdfPath).ReplaceSpecialCharacters();
                    mm.id = $"Log_{dt.ToString("yyyy-MM-ddTHH:mm:ss.fff")}_{mm.job_name}";
                    mm.config = _config;
                    mm.message = "PDF preview";
                    mm.scheme = _scheme;
                    mm.actionType = myMessage.ActionType.Start;
                    AppMessages.Message = mm;
                    LogFiles.SaveLogFile("Start preview: " + Path.GetFileNameWithoutExtension(pdfPath), 2);
                    PDF4Preview pdf4preview = new PDF4Preview
                    {
                        FileName = Path.GetFileNameWithoutExtension(pdfPath)
                    };
                    pdf4preview.JobName = pdf4preview.FileName.FormatBrakets().ReplaceSpecialCharacters();
                    pdf4preview._id = pdf4preview.JobName;
                    pdf4preview.LogID = mm.id;
                    pdf4preview.Date = dt.ToString("yyyyMMdd_HHmmss");
                    // The final _id has no date, so a new run with the same file name and config
                    // updates the same document rather than adding one.
                    pdf4preview._id = $"{pdf4preview.FileName}_di_di_{_config.id}";
                    Tools.ConvertJobName(_scheme, _config, ref pdf4preview);
                    // copy files
                    string destName = $"{pdf4preview.Date}_{pdf4preview.JobName}{Path.GetExtension(pdfPath)}";
                    // The base folder here is file_move_path, with today's date; the file name
                    // carries the run's date and time.
                    string destSide = Path.Combine(_config.file_move_path, DateTime.Now.ToString("yyyyMMdd"), pdf4preview.JobName, pdf4preview.SheetNumber, pdf4preview.Side);
                    if (!Directory.Exists(destSide)) Directory.CreateDirectory(destSide);
                    string destFile = Path.Combine(destSide, destName);
                    // File.Copy does not overwrite, so an existing file of that name fails every
                    // try and ends in the error branch.
                    if (!CopyFile(pdfPath, destFile))
                        throw new Exception("Failed copy to " + destFile);
                    pdf4preview.FilePath = Tools.GetUNCPath(destFile);
                    // Only the first client's IP is stored; an empty client list throws and ends
                    // as EndError.
                    pdf4preview.ClientIP = _config.clients[0].ip;
                    LogFiles.SaveLogFile("insert preview doc " + pdf4preview._id, 2);
                    if (InsertCouchDocument(pdf4preview) == "")
                        throw new Exception("Failed insert preview doc " + pdf4preview._id);
                    LogFiles.SaveLogFile("End preview : " + Path.GetFileNameWithoutExtension(pdfPath), 2);
                    pdf4preview = null;
                    mm.actionType = myMessage.ActionType.EndServer;
                    couchDB.Compact_Couch();
                    success = true;
                }
            }
            catch (Exception ex)
            {
                mm.actionType = myMessage.ActionType.EndError;
                mm.message = "Start pdf preview failed!";
                LogFiles.SaveLogFile("runpreview: " + ex.Message, LogFiles.LOG_FAILED);
            }
            // The same message is sent a second time, now with its final action type.
            if (mm.id != "") { AppMessages.Message = mm; }
        }

        public void Dispose()
        {
            if (couchDB != null) { couchDB.Dispose(); }            
        }

        /// <summary>
        /// The new revision; a failed create or update gives "", a failed create is also logged.
        /// </summary>
        private string InsertCouchDocument(PDF4Preview mPDF)
        {
            string _mDocRev = couchDB.Get_Couch_rev(mPDF._id, false);
            if (_mDocRev == "")
            {
                try
                {
                    return couchDB.PUT_Couch(JsonConvert.SerializeObject(mPDF), mPDF._id);
                }
                catch (Exception e)
                {
                    LogFiles.SaveLogFile($"insert couch doc : {mPDF._id} - {e.Message}", LogFiles.LOG_FAILED);
                }
            }
            else
            {
                return couchDB.UPDATE_Couch(JsonConvert.SerializeObject(mPDF), mPDF._id, _mDocRev, false);
            }

            return "";
        }

        /// <summary>
        /// Copies only when FileNotUse holds for the source, then tries up to ten times with no
        /// delay; retry = -1 ends the loop on success.
        /// </summary>
        private bool CopyFile(string _source, string _destination)
        {
            bool result = false;
            int retry = 10;
            if (_source.FileNotUse())
            {
                while (retry > 0)
                {
                    try
                    {
                        File.Copy(_source, _destination);
                        result = true; retry = -1;
                    }
                    catch { retry--; }
                }
            }
            return result;
        }
    }
}

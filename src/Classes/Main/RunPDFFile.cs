/*
 * Turns one complete PDF into CouchDB job documents, one per matching client, and reports progress
 * through AppMessages. The constructor opens the database connection and, if the file is complete,
 * calls RunFile. Any exception moves the file to the error location, is logged, disposes the
 * connection and is rethrown with its message. RunFile either rasterizes the PDF and applies the
 * settings (coverage on) or builds a bare PPF from the file name, then may archive the PDF for
 * preview. Each client whose plate width is zero or within 5 of the first separation width gets a
 * document, zipped sides, separation PNGs and log images.
 */
using ImageMagick;
using DraviTix.Models;
using MyDataBase;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DraviTix.Classes.Main
{
    class RunPDFFile : IDisposable
    {
        /// <summary>
        /// Connection to the inkzone_sliced_jobs database, opened in the constructor and used by
        /// every insert helper; Dispose releases it.
        /// </summary>
        private CouchDB couchDB;

        /// <summary>
        /// mm is passed by ref so the caller gets the message returned by RunFile, with the client
        /// name, IP and RGB colours set during the run. An incomplete file is skipped without
        /// error, and mm is left as it was.
        /// </summary>
        public RunPDFFile(string pdfPath, Models.Config _config, JobNameScheme _scheme, string _logID, DateTime _dt, ref myMessage mm)
        {
            try
            {
                couchDB = new CouchDB(Config.ConfigBase.IPAddress, Config.ConfigBase.Port, "inkzone_sliced_jobs");                
                if (Tools.IsFileComplete(pdfPath))
                {
                    mm = RunFile(pdfPath, _config, _scheme, _logID, _dt, mm);                    
                }
            }
            catch (Exception ex)
            {
                Tools.FileMoveError(pdfPath, true);
                LogFiles.SaveLogFile("runpdf file: " + ex.Message, LogFiles.LOG_FAILED);
                // The caller gets no object to dispose.
                Dispose();
                // The new exception carries only the message text, not the original exception type
                // or stack trace.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// pdf file detection and change
        /// </summary>
        private myMessage RunFile(string pdfPath, Models.Config _config, JobNameScheme _scheme, string _logID, DateTime _dt, myMessage mm)
        {
            PPF mPPF;
            LogFiles.SaveLogFile("Start job: " + Path.GetFileNameWithoutExtension(pdfPath), 2);
            // With coverage on, the PDF is rasterized at the configured resolution and adjusted by
            // the settings. The RGB lists of both sides are written into mm once here, before the
            // client loop.
            if (_config.calculate_coverage)
            {
                PDF2PPF pdf2ppf = new PDF2PPF();
                pdf2ppf.Load(pdfPath, _config.resolution.ToInt());
                if (pdf2ppf.ppf == null)
                {
                    throw new Exception("Failed load file");
                }
                mPPF = pdf2ppf.ppf;
                ModifyPPFBySettings modifyPPFBySettings = new ModifyPPFBySettings(mPPF, _config, _scheme, !_config.negativ);
                mPPF = modifyPPFBySettings.ppf; mm.rgb_colors.front = modifyPPFBySettings.rgb_front; mm.rgb_colors.back = modifyPPFBySettings.rgb_back;
                // Separations whose full coverage is zero or less are dropped before any upload,
                // so no PNG is stored for them.
                RemoveSeparationWithNoCoverage(ref mPPF);
            }
            else
            {
                // Without coverage there is no image data: the PPF holds only names, and
                // ConvertJobName gets the scheme and config to adjust it by ref.
                mPPF = new PPF
                {
                    FileName = Path.GetFileNameWithoutExtension(pdfPath).ReplaceSpecialCharacters()
                };
                var fileDetails = Tools.GetFileInfo(pdfPath);
                mPPF.JobName = fileDetails.Name;
                // This _id is replaced below, once the date is known.
                mPPF._id = mPPF.JobName;
                Tools.ConvertJobName(_scheme, _config, ref mPPF);
            }

            mPPF.LogID = _logID;
            mPPF.Date = _dt.ToString("yyyyMMddHHmmss");
            // For example, FileName job1, Date D and config id 7 give job1_di_di_D_7, so each run
            // date yields its own document.
            mPPF._id = $"{mPPF.FileName}_di_di_{mPPF.Date}_{_config.id}";
            mPPF.InputType = "PDF";
            // The PDF is copied under pdf4preview_path/today (yyyyMMdd)/JobName/SheetNumber/Side
            // with the job date as a name prefix. Its UNC path is kept on the PPF, then the input
            // file is deleted.
            if (_config.pdf4preview)
            {
                string destName = $"{mPPF.Date}_{mPPF.JobName}{Path.GetExtension(pdfPath)}";
                string destSide = Path.Combine(_config.pdf4preview_path, DateTime.Now.ToString("yyyyMMdd"), mPPF.JobName, mPPF.SheetNumber, mPPF.Side);
                if (!Directory.Exists(destSide)) Directory.CreateDirectory(destSide);
                string destFile = Path.Combine(destSide, destName);
                Tools.FileCopy(pdfPath, destFile);
                mPPF.Pdf4PreviewPath = Tools.GetUNCPath(destFile);
                Tools.FileDelete(pdfPath);
            }

            //clients
            bool bConverted = false;
            int iConvertion = 0;
            string ppfID = mPPF._id;
            string mmID = mm.id;
            // For a log id of the form "Log_yyyy-MM-ddTHH:mm:ss.fff_name", this is the position
            // just after the '.'. Counter 1 turns ".fff" into ".1fff". Without a '.', it is just
            // after the first '_'.
            int posInsert = mmID.IndexOf('.') + 1;
            if (posInsert <= 0) posInsert = mmID.IndexOf('_') + 1;
            // Clients are visited widest plate first. The first match reuses mm and the base ids;
            // each later match gets a copied message, an _id with the counter appended (ppfID +
            // "1", + "2" ...) and a log id with the counter inserted.
            _config.clients.OrderByDescending(c => c.plate_width).ForEach(c =>
            {
                // A client with plate width 1000 matches a first separation width from 996 to 1004
                // (difference under 5); a plate width of 0 or less matches any job.
                if ((c.plate_width <= 0) || (Math.Abs(c.plate_width - mPPF.FirstSeparationWidth) < 5))
                {
                    myMessage mmClient = null;
                    mm.client_name = c.use_press_name ? c.press_name : c.name;
                    mm.client_ip = c.ip;
                    string logFileID = mm.id;
                    if (iConvertion > 0)
                    {
                        // mPPF is shared by all iterations, so the changed _id and LogID stay on
                        // it for the next clients too.
                        mmClient = new myMessage(mm); mPPF._id = ppfID + iConvertion.ToString();
                        mmClient.id = mmID.Insert(posInsert, iConvertion.ToString());
                        mPPF.LogID = mmClient.id;
                        mmClient.actionType = myMessage.ActionType.Start;
                        AppMessages.Message = mmClient;
                        logFileID = mmClient.id;
                    }
                    mPPF.ClientIP = c.ip;
                    PPF_db mPPF_DB = new PPF_db(mPPF);
                    // Each later write gets the revision returned by the write before, because
                    // every CouchDB attachment write moves the document to a new revision.
                    string mDocRev = InsertCouchDocument(mPPF_DB);
                    if (mDocRev == "") throw new Exception("Failed insert doc " + mPPF_DB._id);
                    LogFiles.SaveLogFile("runnPDF insert sides", 2);
                    mDocRev = InsertCouchSidesZip(mPPF_DB, mDocRev);
                    InsertCouchImages(mPPF, mDocRev);
                    // insert img                    
                    int imgCount = 0;
                    // These previews go to the document named by logFileID, the log entry, not the
                    // job document, and with an empty revision.
                    if (mPPF.Front?.PreviewFullImage != null) { couchDB.PNG_Couch(logFileID, "front.png", mPPF.Front.PreviewFullImage.ToByteArray(), ""); imgCount++; }
                    else { LogFiles.SaveLogFile("insert log front: no image: " + _logID, LogFiles.LOG_INFO); }
                    if (mPPF.Back?.PreviewFullImage != null) { couchDB.PNG_Couch(logFileID, "back.png", mPPF.Back.PreviewFullImage.ToByteArray(), ""); imgCount++; }
                    else { LogFiles.SaveLogFile("insert log back: no image: " + _logID, LogFiles.LOG_INFO); }
                    // With no side preview but a complete archived PDF, ImageMagick renders the
                    // PDF to PNG and it is stored as front.png.
                    if (imgCount == 0 && Tools.IsFileComplete(mPPF.Pdf4PreviewPath))
                    {
                        using (var previewImg = new MagickImage(mPPF.Pdf4PreviewPath))
                        {
                            previewImg.Format = MagickFormat.Png;
                            couchDB.PNG_Couch(logFileID, "front.png", previewImg.ToByteArray(), "");
                        }
                    }
                    if (mmClient == null)
                    {
                        mm.actionType = myMessage.ActionType.EndServer; AppMessages.Message = mm;
                    }
                    else
                    {
                        mmClient.actionType = myMessage.ActionType.EndServer; AppMessages.Message = mmClient;
                    }
                    if (c.plate_width > 0) { bConverted = true; }
                    iConvertion++;
                }
            });
            LogFiles.SaveLogFile($"End pdf job {Path.GetFileNameWithoutExtension(pdfPath)} for {iConvertion} clients", 2);
            mPPF.Dispose(); mPPF = null;

            // Thrown after mPPF is disposed; the constructor catches it, moves the input to the
            // error location and rethrows.
            if (iConvertion == 0)
            {
                throw new Exception("No eligible client");
            }
            return mm;
        }

        public void Dispose()
        {
            if (couchDB != null) { couchDB.Dispose(); }            
        }

        /// <summary>
        /// Separations are collected first and removed afterwards, since a List cannot change while
        /// ForEach walks it. The local _mPPF exists because a lambda cannot capture a ref
        /// parameter.
        /// </summary>
        private void RemoveSeparationWithNoCoverage(ref PPF mPPF)
        {
            List<Separation> sep2RemoveFront = new List<Separation>();
            List<Separation> sep2RemoveBack = new List<Separation>();
            mPPF.Front.separations.ForEach(s =>
            {
                if (s.GetFullCoverage() <= 0) { sep2RemoveFront.Add(s); }
            });
            mPPF.Back.separations.ForEach(s =>
            {
                if (s.GetFullCoverage() <= 0) { sep2RemoveBack.Add(s); }
            });
            var _mPPF = mPPF;
            sep2RemoveFront.ForEach(s => _mPPF.Front.separations.Remove(s));
            sep2RemoveBack.ForEach(s => _mPPF.Back.separations.Remove(s));
            mPPF = _mPPF;
        }

        /// <summary>
        /// An empty revision from Get_Couch_rev means no document yet, so it is created; otherwise
        /// it is updated against that revision. The result feeds the attachment writes, and ""
        /// makes the caller throw.
        /// </summary>
        private string InsertCouchDocument(PPF_db mPPF)
        {
            string _mDocRev = couchDB.Get_Couch_rev(mPPF._id, false);
            if (_mDocRev == "")
            {
                return couchDB.PUT_Couch(JsonConvert.SerializeObject(mPPF), mPPF._id);
            }
            else
            {
                return couchDB.UPDATE_Couch(JsonConvert.SerializeObject(mPPF), mPPF._id, _mDocRev, false);
            }
        }
        private string InsertCouchSidesZip(PPF_db mPPF, string _rev = "")
        {
            return couchDB.ZIP_Couch(mPPF._id, mPPF.Sides_JSON, _rev);
        }
        /// <summary>
        /// Each side's separation PNGs go first; ALL.PNG, the full-side preview, is added only if
        /// at least one separation was stored. The revision is threaded through every write.
        /// </summary>
        private void InsertCouchImages(PPF mPPF, string _rev)
        {
            if (InsertCouchImagesSeparation(mPPF._id, mPPF.SheetNumber.ToInt(), mPPF.Front, "Front", ref _rev))
            {
                _rev = couchDB.PNG_Couch(mPPF._id, mPPF.SheetNumber.ToInt(), "Front", "ALL.PNG", mPPF.Front.PreviewFullImage.ToByteArray(), false, _rev);
            }

            if (InsertCouchImagesSeparation(mPPF._id, mPPF.SheetNumber.ToInt(), mPPF.Back, "Back", ref _rev))
            {
                _rev = couchDB.PNG_Couch(mPPF._id, mPPF.SheetNumber.ToInt(), "Back", "ALL.PNG", mPPF.Back.PreviewFullImage.ToByteArray(), false, _rev);
            }
        }

        /// <summary>
        /// Returns true once any separation was stored and false for a null side. On any exception
        /// the loop stops, an EndError message without id goes out and false is returned, while
        /// _rev keeps the revision of the last successful upload.
        /// </summary>
        private bool InsertCouchImagesSeparation(string jobName, int sheetNumber, Side side, string sideName, ref string _rev)
        {
            bool insertOk = false;
            if (side == null)
            {
                return false;
            }
            try
            {
                string tmpRev = _rev;
                foreach (var s in side.separations)
                {
                    using (var separationImg = new MagickImage(s.PreviewImage.ConvertTIFFtoPNG()))
                    {
                        tmpRev = couchDB.PNG_Couch(jobName, sheetNumber, sideName, s.Name, separationImg.ToByteArray(), false, tmpRev);
                    };
                    _rev = tmpRev; insertOk = true;
                }
            }
            catch
            {
                var mm = new myMessage
                {
                    messageType = myMessage.MessageType.none,
                    id = "",
                    message = "Failed insert separation in DB!",
                    job_name = jobName,
                    actionType = myMessage.ActionType.EndError
                };
                AppMessages.Message = mm;
                LogFiles.SaveLogFile("runPDF insert separation in DB!", LogFiles.LOG_FAILED);
                insertOk = false;
            }
            return insertOk;
        }

    }
}

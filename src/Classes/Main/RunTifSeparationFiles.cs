/*
 * Turns one job's TIFF separation files into a PPF record and stores it in CouchDB once for each
 * client whose plate width matches. The constructor opens the database connection and runs
 * RunFiles. On any failure it passes every input file to Tools.FileMoveError, logs, disposes the
 * connection and rethrows. RunFiles loads the files through TIFs2PPF, applies the configuration,
 * drops separations without coverage and can export the preview as PDF. Then, for each matching
 * client, it writes the document, its sides zip, the separation PNGs and the preview PNGs, passing
 * each CouchDB revision on to the next call. Progress reaches the UI through AppMessages and the
 * caller's myMessage.
 */
using ImageMagick;
using DraviTix.Classes.Config;
using DraviTix.Models;
using MyDataBase;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DraviTix.Classes.Main
{
    class RunTifSeparationFiles : IDisposable
    {
        /// <summary>
        /// Opened in the constructor, shared by every Couch helper below and released by Dispose.
        /// </summary>
        CouchDB couchDB;
        /// <summary>
        /// mm is passed by ref so the caller gets the message that RunFiles returns, with the
        /// preview colors and client data filled in.
        /// </summary>
        public RunTifSeparationFiles(List<TifFileDetails> currentTifsJob, DraviTix.Models.Config _config, JobNameScheme _scheme, string _logID, DateTime _dt, ref myMessage mm)
        {
            try
            {
                couchDB = new MyDataBase.CouchDB(Classes.Config.ConfigBase.IPAddress, Classes.Config.ConfigBase.Port, "inkzone_sliced_jobs");
                mm = RunFiles(currentTifsJob, _config, _scheme, _logID, _dt, mm);
            }
            catch (Exception ex)
            {
                currentTifsJob.ForEach((ff) => Tools.FileMoveError(ff.filePath, true));
                LogFiles.SaveLogFile("runpdf file: " + ex.Message, LogFiles.LOG_FAILED);
                // The caller gets no object to dispose.
                Dispose();
                // Only the message text of the original exception is carried into the new one.
                throw new Exception(ex.Message);
            }
        }

        private myMessage RunFiles(List<TifFileDetails> currentTifsJob, DraviTix.Models.Config _config, JobNameScheme _scheme, string _logID, DateTime _dt, myMessage mm)
        {
            LogFiles.SaveLogFile("Start job: " + string.Join(" ", currentTifsJob.Select(tif => tif.fileName).ToArray()), 2);
            TIFs2PPF tifs2ppf = new TIFs2PPF();
            tifs2ppf.Load(currentTifsJob, _config.resolution.ToInt(), _config.negativ);
            // Load does not throw; it signals failure by leaving ppf null, so this check is where
            // an unreadable job stops.
            if (tifs2ppf.ppf == null)
            {
                throw new Exception("Failed load files");
            }
            PPF mPPF = tifs2ppf.ppf;
            // The last argument is the inverse of the negative flag.
            ModifyPPFBySettings modifyPPF = new ModifyPPFBySettings(mPPF, _config, _scheme, !_config.negativ);
            mPPF = modifyPPF.ppf;

            mm.rgb_colors.front = modifyPPF.rgb_front;
            mm.rgb_colors.back = modifyPPF.rgb_back;

            //reduce all separation without coverage
            RemoveSeparationWithNoCoverage(ref mPPF);

            mPPF.LogID = _logID;
            mPPF.Date = _dt.ToString("yyyyMMddHHmmss");

            // The id joins the file name, the yyyyMMddHHmmss stamp of _dt and the configuration
            // id; for example, name job and config 7 give job_di_di_<stamp>_7. Later clients
            // append a counter to this id.
            mPPF._id = string.Format("{0}_di_di_{1}_{2}", mPPF.FileName, mPPF.Date, _config.id);
            mPPF.InputType = "TIFSeparation";
            if (_config.pdf4preview)
            {
                if (ConfigBase.light_version) mPPF.InputType = "preview";
                string PDF_tempFile = "";
                if (mPPF.Front.PreviewFullImage != null)
                {
                    PDF_tempFile = System.IO.Path.Combine(ConfigBase.PathTemp, mPPF.JobName + "_front.pdf");
                    mPPF.Front.PreviewFullImage.Write(PDF_tempFile, MagickFormat.Pdf);
                    mPPF.Side = "Front";
                }
                if (mPPF.Back.PreviewFullImage != null)
                {
                    PDF_tempFile = System.IO.Path.Combine(ConfigBase.PathTemp, mPPF.JobName + "_back.pdf");
                    mPPF.Back.PreviewFullImage.Write(PDF_tempFile, MagickFormat.Pdf);
                    mPPF.Side = "Back";
                }
                // The target name is the stamp, the job name and the temp file's extension. It is
                // placed under pdf4preview_path/<today as yyyyMMdd>/<job>/<sheet>/<side>, and the
                // stored path is converted to UNC form.
                string pdfFile = string.Format("{0}_{1}{2}", mPPF.Date, mPPF.JobName, System.IO.Path.GetExtension(PDF_tempFile));

                string path = System.IO.Path.Combine(_config.pdf4preview_path, DateTime.Now.ToString("yyyyMMdd"), mPPF.JobName, mPPF.SheetNumber, mPPF.Side);
                if (!System.IO.Directory.Exists(path)) System.IO.Directory.CreateDirectory(path);

                string newPath = System.IO.Path.Combine(path, pdfFile);
                Tools.FileCopy(PDF_tempFile, newPath);
                mPPF.Pdf4PreviewPath = Tools.GetUNCPath(newPath);
                Tools.FileDelete(PDF_tempFile);
            }
            // This runs after the PDF export, so the PDF keeps the polarity the preview had on
            // arrival here, while the PNGs stored below get the inverted image.
            if (_config.negativ)
            {
                if (mPPF.Front?.PreviewFullImage != null) mPPF.Front?.PreviewFullImage.Negate();
                if (mPPF.Back?.PreviewFullImage != null) mPPF.Back?.PreviewFullImage.Negate();
            }

            // Throws if the configuration has no clients, and the constructor turns that into its
            // error path.
            mPPF.ClientIP = _config.clients[0].ip;

            bool bConverted = false;
            int iConvertion = 0;

            string ppfID = mPPF._id;
            string mmID = mm.id;
            // Insertion point for the counter: just after the first '.', otherwise after the first
            // '_', otherwise 0. For example, id abc.def with counter 1 becomes abc.1def.
            int posInsert = mmID.IndexOf('.') + 1;
            if (posInsert <= 0)
                posInsert = mmID.IndexOf('_') + 1;
            // Widest plates come first. A client qualifies when its plate width is within 5 of the
            // first separation's width, or when its plate width is zero or less. For example, with
            // a separation width of 1030, a plate width of 1032 qualifies and 1040 does not.
            _config.clients.OrderByDescending(c => c.plate_width).ForEach(c =>
            {
                if (Math.Abs(c.plate_width - mPPF.FirstSeparationWidth) < 5 || c.plate_width <= 0)
                {
                    myMessage mmC = null;
                    // These are set on mm before the copy below, so a copy also inherits this
                    // client's name and IP.
                    mm.client_name = c.use_press_name ? c.press_name : c.name;
                    mm.client_ip = c.ip;
                    string message_ID = mm.id;

                    // The first qualifying client reuses mm and the base ids. Each further client
                    // gets a copy of mm with the counter inserted in its id, a PPF id of the base
                    // id plus the counter, and its own Start message.
                    if (iConvertion > 0)
                    {
                        mmC = new myMessage(mm);
                        mPPF._id = ppfID + iConvertion;
                        mmC.id = mmID.Insert(posInsert, iConvertion.ToString());
                        mPPF.LogID = mmC.id;
                        mmC.actionType = myMessage.ActionType.Start;
                        AppMessages.Message = mmC;
                        message_ID = mmC.id;
                    }

                    mPPF.ClientIP = c.ip;
                    // mPPF is one object reused for every client; its _id, LogID and ClientIP are
                    // overwritten before each snapshot is taken here.
                    PPF_db ppfDB = new PPF_db(mPPF);

                    // An empty revision means the write failed. The throw leaves the loop and
                    // reaches the constructor's error path.
                    string rev = InsertCouchDocument(ppfDB);
                    if (rev == "") throw new Exception("Failed insert doc " + ppfDB._id);
                    LogFiles.SaveLogFile("runntif insert sides", 2);
                    // Each attachment call takes the previous revision and returns the next one,
                    // and the zip step produces the revision that the separation images start
                    // from.
                    rev = InsertCouchSidesZip(ppfDB, rev);

                    InsertCouchImages(mPPF, rev);

                    // These previews are keyed by the message id rather than the PPF document id,
                    // so each client's copy is stored with its own message.
                    if (mPPF.Front?.PreviewFullImage != null)
                        couchDB.PNG_Couch(message_ID, "front.png", mPPF.Front.PreviewFullImage.ToByteArray());
                    if (mPPF.Back?.PreviewFullImage != null)
                        couchDB.PNG_Couch(message_ID, "back.png", mPPF.Back.PreviewFullImage.ToByteArray());

                    LogFiles.SaveLogFile("End job : " + string.Join(" ", currentTifsJob.Select(tif => tif.fileName).ToArray()), 2);
                    if (mmC == null)
                    {
                        mm.actionType = myMessage.ActionType.EndServer;
                        AppMessages.Message = mm;
                    }
                    else
                    {
                        mmC.actionType = myMessage.ActionType.EndServer;
                        AppMessages.Message = mmC;
                    }

                    if (c.plate_width > 0)
                        bConverted = true;

                    // Counts qualifying clients; the count drives both the id counter and the
                    // check after the loop.
                    iConvertion++;
                }
            });
            LogFiles.SaveLogFile($"End tif job {mPPF.FileName} for {iConvertion} clients", 2);
            // Finding no qualifying client counts as failure, so the files take the error path
            // even though nothing was written.
            if (iConvertion == 0) throw new Exception("No eligible client");
            return mm;
        }

        /// <summary>
        /// couchDB stays null when the constructor fails before assigning it, which is why it is
        /// checked.
        /// </summary>
        public void Dispose()
        {
            if (couchDB != null)
                couchDB.Dispose();
        }

        /// <summary>
        /// Collects the separations first and removes them afterwards, because removing from a List
        /// while ForEach walks it throws. The copy in tmp is needed because a lambda cannot capture
        /// a ref parameter.
        /// </summary>
        private void RemoveSeparationWithNoCoverage(ref PPF mPPF)
        {
            List<Separation> sep2RemoveFront = new List<Separation>();
            List<Separation> sep2RemoveBack = new List<Separation>();

            mPPF.Front.separations.ForEach(s => { if (s.GetFullCoverage() <= 0) sep2RemoveFront.Add(s); });
            mPPF.Back.separations.ForEach(s => { if (s.GetFullCoverage() <= 0) sep2RemoveBack.Add(s); });

            var tmp = mPPF;
            sep2RemoveFront.ForEach(s => tmp.Front.separations.Remove(s));
            sep2RemoveBack.ForEach(s => tmp.Back.separations.Remove(s));
            mPPF = tmp;
        }

        /// <summary>
        /// An empty revision from Get_Couch_rev is taken to mean the document does not exist yet,
        /// so it is created; otherwise it is replaced at its current revision.
        /// </summary>
        string InsertCouchDocument(PPF_db mPPF)
        {
            string rev = couchDB.Get_Couch_rev(mPPF._id, false);
            if (rev == "")
            {
                return couchDB.PUT_Couch(JsonConvert.SerializeObject(mPPF), mPPF._id);
            }
            else
            {
                return couchDB.UPDATE_Couch(JsonConvert.SerializeObject(mPPF), mPPF._id, rev);
            }
        }

        string InsertCouchSidesZip(PPF_db mPPF, string _rev = "")
        {
            return couchDB.ZIP_Couch(mPPF._id, mPPF.Sides_JSON, _rev);
        }

        /// <summary>
        /// _rev is a local copy, so the revisions advanced here do not leave this method. A side's
        /// ALL.PNG is written only when at least one of its separations was stored.
        /// </summary>
        void InsertCouchImages(PPF mPPF, string _rev)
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
        /// Uploads each separation preview as PNG and advances _rev after every success, so a
        /// failure part way leaves _rev at the last stored revision. Returns false for a null side,
        /// a side with no separations or any failure; a failure also posts an EndError message and
        /// writes a log line.
        /// </summary>
        bool InsertCouchImagesSeparation(string jobName, int sheetNumber, Side side, string sideName, ref string _rev)
        {
            bool retVal = false;
            if (side == null)
                return false;
            try
            {
                string rev = _rev;
                foreach (Separation sep in side.separations)
                {
                    using (MagickImage previewIM = new MagickImage(sep.PreviewImage.ConvertTIFFtoPNG()))
                    {
                        rev = couchDB.PNG_Couch(jobName, sheetNumber, sideName, sep.Name, previewIM.ToByteArray(), false, rev);
                    }
                    _rev = rev;
                    retVal = true;
                }
            }
            catch
            {
                AppMessages.Message = new myMessage
                {
                    messageType = myMessage.MessageType.none,
                    id = "",
                    message = "Failed insert separation in DB!",
                    job_name = jobName,
                    actionType = myMessage.ActionType.EndError
                };
                LogFiles.SaveLogFile("runPDF insert separation in DB!", LogFiles.LOG_FAILED);
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Tries the copy up to 10 times, and only when FileNotUse holds for the source; setting
        /// count to -1 ends the loop after a success. File.Copy without overwrite fails when the
        /// destination exists, so an existing target uses up all ten tries.
        /// </summary>
        private bool CopyFile(string _source, string _destination)
        {
            bool retVal = false;
            int count = 10;
            if (_source.FileNotUse())
                while (count > 0)
                {
                    try
                    {
                        System.IO.File.Copy(_source, _destination);
                        retVal = true;
                        count = -1;
                    }
                    catch { count--; }
                }
            return retVal;
        }
    }
}

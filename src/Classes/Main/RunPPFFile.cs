/*
 * Converts a PPF file into CouchDB job documents, one per matching client, reporting through
 * AppMessages. The constructor does all the work: it loads the file with Convert2PPF, applies the
 * settings with ModifyPPFBySettings, may write the side previews as a PDF into the preview
 * archive, then stores per client the document, zipped sides, separation PNGs and log images. Load
 * failures and other errors end with EndError and the input moved to the error location; memory
 * failures send Delete, dispose the connection and rethrow OutOfMemoryException. After a load
 * error or a finished run, the database is compacted and garbage collection forced.
 */
using ImageMagick;
using DraviTix.Models;
using MyDataBase;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace DraviTix.Classes.Main
{
    class RunPPFFile : IDisposable
    {
        private CouchDB couchDB;


        /// <summary>
        /// Unlike the PDF path, no message goes back to the caller; results go only through
        /// AppMessages, and only OutOfMemoryException leaves the constructor.
        /// </summary>
        public RunPPFFile(string ppfPath, Models.Config _config, JobNameScheme _scheme)
        {
            myMessage mm = new myMessage();
            mm.id = "";
            try
            {
                couchDB = new CouchDB(Config.ConfigBase.IPAddress, Config.ConfigBase.Port, "inkzone_sliced_jobs");
                if (Tools.IsFileComplete(ppfPath))
                {
                    DateTime dt = DateTime.Now;
                    mm.messageType = myMessage.MessageType.ppfLog;
                    mm.job_name = Path.GetFileNameWithoutExtension(ppfPath).ReplaceSpecialCharacters();
                    mm.id = $"Log_{dt.ToString("yyyy-MM-ddTHH:mm:ss.fff")}_{mm.job_name}";
                    mm.config = _config;
                    mm.message = "testul meu";
                    mm.scheme = _scheme;
                    mm.actionType = myMessage.ActionType.Start;
                    AppMessages.Message = mm;
                    LogFiles.SaveLogFile("runnPPF start job: " + Path.GetFileNameWithoutExtension(ppfPath), 2);
                    using (Convert2PPF Ppf = new Convert2PPF(_config.resolution.ToInt()))
                    {
                        // A null result means the load worked; any other value is an error text.
                        string loadRes = Ppf.Load(ppfPath);
                        if (loadRes != null)
                        {
                            switch (loadRes)
                            {
                                // The OutOfMemoryException reaches the memory catch, not the
                                // general one, so the input is not moved to the error location.
                                case "MemoryFailed":
                                    mm.actionType = myMessage.ActionType.Delete;
                                    AppMessages.Message = mm;
                                    throw new OutOfMemoryException();
                                // This error text is shown as it is; any other is replaced by a
                                // generic message. After the switch the run ends as EndError
                                // without throwing.
                                case "No separation found":
                                    mm.message = loadRes;
                                    break;
                                default:
                                    mm.message = "Failed loading input file!";
                                    break;
                            }
                            mm.actionType = myMessage.ActionType.EndError;
                            AppMessages.Message = mm;
                            Tools.FileMoveError(ppfPath, true);
                            LogFiles.SaveLogFile("runppf for " + mm.job_name + ": " + loadRes, LogFiles.LOG_FAILED);
                        }
                        else
                        {
                            var mPPF = Ppf.ppf;
                            mPPF.LogID = mm.id;
                            mPPF.Date = dt.ToString("yyyyMMddHHmmss");
                            // The _id has no date, so rerunning the same file name and config
                            // updates the existing document.
                            mPPF._id = $"{mPPF.FileName}_di_di_{_config.id}";
                            mPPF.InputType = "PPF";
                            List<string[]> rgb_front = new List<string[]>();
                            List<string[]> rgb_back = new List<string[]>();

                            // The modifier lives until the end of the client loop, whose results
                            // it supplies.
                            using (var modPPFSettings = new ModifyPPFBySettings(mPPF, _config, _scheme, !_config.negativ))
                            {
                                if (modPPFSettings.memoryException)
                                {
                                    mm.actionType = myMessage.ActionType.Delete;
                                    AppMessages.Message = mm;
                                    throw new OutOfMemoryException();
                                }
                                // A null result disposes the loaded PPF and ends in the general
                                // error path.
                                if ((mPPF == null) || (modPPFSettings.ppf == null))
                                {
                                    mPPF.Dispose();
                                    mPPF = null;
                                    throw new Exception("null result");
                                }
                                mPPF = modPPFSettings.ppf;
                                rgb_front = modPPFSettings.rgb_front; rgb_back = modPPFSettings.rgb_back;
                                //clients
                                bool bConverted = false;
                                int iConvertion = 0;
                                string ppfID = mPPF._id;
                                string mmID = mm.id;
                                // posInsert lands just after the first '.', at the log id's
                                // milliseconds: counter 2 turns ".123" into ".2123". Without a
                                // '.', it lands just after the first '_'.
                                int posInsert = mmID.IndexOf('.') + 1;
                                if (posInsert <= 0) posInsert = mmID.IndexOf('_') + 1;
                                // Side previews are written as PDF to the temp folder, then copied
                                // into pdf4preview_path/today/JobName/SheetNumber/Side.
                                if (_config.pdf4preview)
                                {
                                    if (Config.ConfigBase.light_version) { mPPF.InputType = "preview"; }

                                    // If both sides have images, the back overwrites fileTmp and
                                    // Side, so only the back PDF is archived and the front one is
                                    // deleted.
                                    string fileTmp = "";
                                    // With both side images, the back overwrites fileTmp and Side,
                                    // so only the back PDF is archived and the front one is
                                    // deleted.
                                    if (mPPF.Front.PreviewFullImage != null)
                                    {
                                        fileTmp = Path.Combine(Config.ConfigBase.PathTemp, $"{mPPF.JobName}_front.pdf");
                                        mPPF.Front.PreviewFullImage.Write(fileTmp, MagickFormat.Pdf);
                                        mPPF.Side = "Front";
                                    }
                                    if (mPPF.Back.PreviewFullImage != null)
                                    {
                                        Tools.FileDelete(fileTmp);
                                        fileTmp = Path.Combine(Config.ConfigBase.PathTemp, $"{mPPF.JobName}_back.pdf");
                                        mPPF.Back.PreviewFullImage.Write(fileTmp, MagickFormat.Pdf);
                                        mPPF.Side = "Back";
                                    }
                                    string destName = $"{mPPF.Date}_{mPPF.JobName}{Path.GetExtension(fileTmp)}";
                                    string destSide = Path.Combine(_config.pdf4preview_path, DateTime.Now.ToString("yyyyMMdd"), mPPF.JobName, mPPF.SheetNumber, mPPF.Side);
                                    if (!Directory.Exists(destSide)) Directory.CreateDirectory(destSide);
                                    string destFile = Path.Combine(destSide, destName);
                                    Tools.FileCopy(fileTmp, destFile);
                                    mPPF.Pdf4PreviewPath = Tools.GetUNCPath(destFile);
                                    Tools.FileDelete(fileTmp);
                                }

                                // Same client loop as the PDF path: widest plate first, with
                                // counter suffixes on _id and log id for every client after the
                                // first match.
                                _config.clients.OrderByDescending(c => c.plate_width).ForEach(c =>
                                {
                                    // A plate width of 1000 matches first separation widths 996 to
                                    // 1004; a width of 0 or less matches any job.
                                    if ((Math.Abs(c.plate_width - mPPF.FirstSeparationWidth) < 5) || c.plate_width <= 0)
                                    {
                                        myMessage mmClient = null;
                                        mm.client_name = c.use_press_name ? c.press_name : c.name;
                                        mm.client_ip = c.ip;
                                        string logFileID = mm.id;
                                        if (iConvertion > 0)
                                        {
                                            // mPPF is shared, so the changed _id and LogID carry
                                            // over to the next clients.
                                            mmClient = new myMessage(mm); mPPF._id = ppfID + iConvertion.ToString();
                                            mmClient.id = mmID.Insert(posInsert, iConvertion.ToString());
                                            mPPF.LogID = mmClient.id;
                                            mmClient.actionType = myMessage.ActionType.Start;
                                            AppMessages.Message = mmClient;
                                            logFileID = mmClient.id;
                                        }
                                        mPPF.ClientIP = c.ip;
                                        PPF_db mPPF_DB = new PPF_db(mPPF);
                                        LogFiles.SaveLogFile("runnPPF insert doc", 2);
                                        string mDocRev = InsertCouchDocument(mPPF_DB);
                                        // Throwing here stops the loop, so later clients are
                                        // skipped; the general catch sends EndError and moves the
                                        // input.
                                        if (mDocRev == "") throw new Exception("Failed insert doc " + mPPF_DB._id);
                                        LogFiles.SaveLogFile("runnPPF insert sides", 2);
                                        mDocRev = InsertCouchSidesZip(mPPF_DB, mDocRev);
                                        LogFiles.SaveLogFile("runnPPF insert img", 2);
                                        InsertCouchImages(mPPF, mDocRev);
                                        // insert img                    
                                        if (mPPF.Front?.PreviewFullImage != null) { couchDB.PNG_Couch(logFileID, "front.png", mPPF.Front.PreviewFullImage.ToByteArray(), ""); }
                                        if (mPPF.Back?.PreviewFullImage != null) { couchDB.PNG_Couch(logFileID, "back.png", mPPF.Back.PreviewFullImage.ToByteArray(), ""); }
                                        // The first client reports through mm and later ones
                                        // through their copy, each with the RGB lists of both
                                        // sides.
                                        if (mmClient == null)
                                        {
                                            mm.rgb_colors.front = rgb_front; mm.rgb_colors.back = rgb_back;
                                            mm.actionType = myMessage.ActionType.EndServer; AppMessages.Message = mm;
                                        }
                                        else
                                        {
                                            mmClient.rgb_colors.front = rgb_front; mmClient.rgb_colors.back = rgb_back;
                                            mmClient.actionType = myMessage.ActionType.EndServer; AppMessages.Message = mmClient;
                                        }
                                        if (c.plate_width > 0) { bConverted = true; }
                                        iConvertion++;
                                    }
                                });
                                LogFiles.SaveLogFile($"End ppf job {Path.GetFileNameWithoutExtension(ppfPath)} for {iConvertion} clients", 2);
                                // Thrown inside the using block, so the modifier is disposed
                                // before the general catch handles it.
                                if (iConvertion == 0)
                                {
                                    throw new Exception("No eligible client");
                                }
                            }
                            mPPF.Dispose(); mPPF = null;
                        }
                        couchDB.Compact_Couch();
                        // The second collection reclaims objects whose finalizers ran during
                        // WaitForPendingFinalizers.
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                        GC.Collect();
                    }
                }
            }
            catch (OutOfMemoryException oex)
            {
                LogFiles.SaveLogFile("Run ppf file mem: " + oex.Message, LogFiles.LOG_INFO);
                // The caller gets no object to dispose.
                Dispose();
                throw new OutOfMemoryException();
            }
            catch (Exception ex)
            {
                mm.actionType = myMessage.ActionType.EndError;
                mm.message = "Start ppf file filed!";
                AppMessages.Message = mm;
                Tools.FileMoveError(ppfPath, true);
                LogFiles.SaveLogFile("runppffile: " + ex.Message, LogFiles.LOG_FAILED);
            }
        }

        /// <summary>
        /// Setting the field to null makes a second call leave the connection alone.
        /// </summary>
        public void Dispose()
        {
            if (couchDB != null) { couchDB.Dispose(); }
            couchDB = null;
        }

        /// <summary>
        /// A failed create is caught and logged and gives ""; a failing update propagates to the
        /// caller.
        /// </summary>
        private string InsertCouchDocument(PPF_db mPPF)
        {
            string _mDocRev = couchDB.Get_Couch_rev(mPPF._id, false);
            if (_mDocRev == "")
            {
                try
                {
                    LogFiles.SaveLogFile("runPPF put doc " + mPPF._id, 2);
                    return couchDB.PUT_Couch(JsonConvert.SerializeObject(mPPF), mPPF._id);
                }
                catch (Exception e)
                {
                    LogFiles.SaveLogFile("runPPF failed insert couch doc :" + e.Message, LogFiles.LOG_FAILED);
                }
            }
            else
            {
                return couchDB.UPDATE_Couch(JsonConvert.SerializeObject(mPPF), mPPF._id, _mDocRev, false);
            }

            return "";
        }
        /// <summary>
        /// Stores the sides JSON as a zipped attachment on the job document and returns the new
        /// revision.
        /// </summary>
        private string InsertCouchSidesZip(PPF_db mPPF, string _rev = "")
        {
            return couchDB.ZIP_Couch(mPPF._id, mPPF.Sides_JSON, _rev);
        }
        /// <summary>
        /// Separation PNGs first; ALL.PNG for a side is added only when at least one separation was
        /// stored, with the revision threaded through each write.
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
        /// Returns true when every separation was stored. A null side throws inside the try, so it
        /// takes the failure path and sends an EndError message.
        /// </summary>
        private bool InsertCouchImagesSeparation(string jobName, int sheetNumber, Side side, string sideName, ref string _rev)
        {
            bool insertOk = false;
            string tmpRev = _rev;
            try
            {
                Stopwatch stopwatch = new Stopwatch();
                List<long> elTime = new List<long>();
                side.separations.ForEach(s =>
                {
                    stopwatch.Reset(); stopwatch.Start();
                    using (MagickImage separationImg = new MagickImage(s.PreviewImage.ConvertTIFFtoPNG()))
                    {
                        tmpRev = couchDB.PNG_Couch(jobName, sheetNumber, sideName, s.Name, separationImg.ToByteArray(), false, tmpRev);
                    }; insertOk = true;
                    stopwatch.Stop(); elTime.Add(stopwatch.ElapsedMilliseconds);
                });
                _rev = tmpRev;
            }
            catch (Exception ex)
            {
                // The uploads that went through moved the revision on.
                _rev = tmpRev;
                var mm = new myMessage
                {
                    messageType = myMessage.MessageType.ppfLog,
                    message = "Failed insert separation in DB! " + ex.Message,
                    job_name = jobName,
                    actionType = myMessage.ActionType.EndError
                };
                AppMessages.Message = mm;
                LogFiles.SaveLogFile("runPPF failed insert separation in DB! " + ex.Message, LogFiles.LOG_INFO);
                insertOk = false;
            }
            return insertOk;
        }

    }
}

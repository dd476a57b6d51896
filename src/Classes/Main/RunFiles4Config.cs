/*
 * Polls the input folder of one named configuration on its own thread and hands finished input
 * files to the matching processor. Every second ThreadRunFiles reloads the config and its job-name
 * scheme and dispatches on input_format to the PPF, PDF, preview-PDF or separated-TIFF handler.
 * The PPF, PDF and TIFF handlers move each complete file to the temp folder before processing.
 * After processing they move or delete it according to file_after_precessing, and failed files go
 * to the error location. TIFF separations are collected across passes in currentTifsJob until no
 * new file has joined for input_timeout seconds, and are then processed as one job.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using System.Threading;
using DraviTix.Classes.Config;
using MyJobNameFormat;

namespace DraviTix.Classes.Main
{
    internal class RunFiles4Config : IDisposable
    {
        /// <summary>
        /// Stop and Dispose clear this flag. The loop tests it only before each pass, so the thread
        /// ends after the current pass and its one-second sleep.
        /// </summary>
        private bool ActiveThread = true;
        public string ConfigName { get; private set; }
        private object lockConfig = new object();

        /// <summary>
        /// TIFF files of the job being assembled; every entry has the same FullJobName as the first
        /// one.
        /// </summary>
        List<Models.TifFileDetails> currentTifsJob = new List<Models.TifFileDetails>();
        /// <summary>
        /// Time the last TIFF joined the batch. Starting at MinValue makes the timeout check pass
        /// on the first pass.
        /// </summary>
        DateTime lastTifFileInCurrentJob = DateTime.MinValue;

        public event EventHandler<int> EventEndThread;

        string[] lastPDFFiles = new string[0];
        #region Thread

        public RunFiles4Config(string _configName) { ConfigName = _configName; }

        public void Dispose() { ActiveThread = false; }

        /// <summary>
        /// Each call starts a new thread, not marked as background, that runs ThreadRunFiles with
        /// index as its argument.
        /// </summary>
        public void StartSearchingFiles(int index)
        {
            ActiveThread = true;
            Thread runThread = new Thread(ThreadRunFiles);
            runThread.Start(index);
        }

        public void Stop() { ActiveThread = false; }

        /// <summary>
        /// check file in input_folder - for change add to work memory
        /// execute run for new files
        /// </summary>
        /// <param name="index"></param>
        private void ThreadRunFiles(object index)
        {
            // The config and scheme are looked up again on every pass, so edits take effect within
            // about a second. A missing config, a missing scheme or an unknown input_format makes
            // the pass do nothing. Work is done only while ConfigBase.ValidDongle is not 1.
            while (ActiveThread)
            {
                try
                {
                    if (ConfigBase.ValidDongle != 1)
                    {
                        Models.Config cfg = DraviTix.Classes.Config.ConfigBase.GetConfig(ConfigName);
                        if (cfg != null)
                        {
                            Models.JobNameScheme myScheme = DraviTix.Classes.Config.ConfigBase.GetScheme(cfg.id_format_name);
                            if (myScheme != null)
                            {
                                switch (cfg.input_format)
                                {
                                    case "PPF":
                                        StartPPF(cfg.input_folder, cfg, myScheme);
                                        break;
                                    case "PDF":
                                        StartPDF(cfg.input_folder, cfg, myScheme);
                                        break;
                                    case "PDF for preview":
                                        StartPDF4Preview(cfg.input_folder, cfg, myScheme);
                                        break;
                                    case "Separated TIFF":
                                        StartTifSeparations(cfg.input_folder, cfg, myScheme);
                                        break;
                                    default: break;
                                }
                            }
                        }
                    }

                }
                catch (Exception ex) { LogFiles.SaveLogFile("run files " + ConfigName + ": " + ex.Message, LogFiles.LOG_FAILED); }
                // The pause also follows a failed pass, so a repeating error is logged about once
                // per second.
                Thread.Sleep(1000);
            }
        }


            #endregion

        /// <summary>
        /// Resize image to given width keeping the aspect ratio
        /// </summary>
        /// <param name="data"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        public byte[] Resize(byte[] data, int width)
        {
            using (System.IO.MemoryStream input = new System.IO.MemoryStream(data))
            using (Image image = Image.FromStream(input))
            {
                // The height keeps the aspect ratio using integer division. For example, a
                // 1000x500 image at width 200 gives (200*500)/1000 = 100. The result is always
                // encoded as JPEG.
                var myHeight = (width * image.Height) / image.Width;

                using (var newImage = image.GetThumbnailImage(width, myHeight, null, IntPtr.Zero))
                using (var output = new System.IO.MemoryStream())
                {
                    newImage.Save(output, System.Drawing.Imaging.ImageFormat.Jpeg);

                    return output.ToArray();
                }
            }
        }

        #region files run handlers

        /// <summary>
        /// kolekcja plików tif tej samej nazwe jako sepaacje, start procesu przygotowania wsadu joba
        /// plik odczytywany po czasie dla innych są gotowe, plik jest jeden na dysku
        /// </summary>
        /// <param name="input_folder"></param>
        /// <param name="cfg"></param>
        /// <param name="sch"></param>
        private void StartTifSeparations(string input_folder, Models.Config cfg, Models.JobNameScheme sch)
        {
            //sprwdzanie czy sa dostepne pliki w folderze wejsciowym
            foreach (string file in Directory.GetFiles(input_folder, "*.tif").OrderBy(s => s).ToArray())
            {
                // Files are taken in name order, and a file still being written is left for a
                // later pass.
                if (Tools.IsFileComplete(file))
                {
                    //przygotowanie do pracy
                    string tmpFile = Path.Combine(ConfigBase.PathTemp, Path.GetFileName(file));

                    //przypisanie nazwy i separacji
                    Models.TifFileDetails tf = new Models.TifFileDetails();
                    // The key that identifies a file in the batch is its name without extension,
                    // passed through RemoveStartEnd with '_', '-' and '.'.
                    tf.fileName = ExtendedMethods.RemoveStartEnd(Path.GetFileNameWithoutExtension(tmpFile), new char[] { '_', '-', '.' });

                    //sprawdzenie czy juz obsluguje ten temat
                    if (currentTifsJob.FindIndex(fil => fil.fileName == tf.fileName) < 0)
                    {   //ze wzgledu na wielkie pliki i synchronizacje dysku, najpierw jest plik przenoszony na dysk lokalny
                        // i dopiero tam jest przetwarzany
                        MyJobNameFormat.JobNameFormat.GetJobNameSheetSide(tf.fileName,
                            sch.name_format, sch.front_def, sch.back_def, sch.sheet_marker, sch.color_marker,
                                out tf.jobName, out tf.sheetNumber, out tf.side, out tf.separation);
                        //usuniecie nadmiarowych znakow
                        tf.FullJobName = ExtendedMethods.RemoveCharFromJobName(ExtendedMethods.RemoveExtraEndFromLastPosition(tf.fileName, tf.separation, false));
                        //jezeli nie ma plikow tif w petli lub ten sam job name
                        if (currentTifsJob.Count <= 0 || (currentTifsJob.Count > 0 && tf.FullJobName == currentTifsJob[0].FullJobName))
                        {
                            Tools.FileMove(file, tmpFile, true);
                            tf.filePath = tmpFile;
                            //add tiff file to curent job
                            currentTifsJob.Add(tf);
                            // Each accepted file restarts the quiet-period timer.
                            lastTifFileInCurrentJob = DateTime.Now;
                            // Only a file moved to temp is copied to the log.
                            if (ConfigBase.LogActive) { LogFiles.CopyFile(tmpFile); }
                        }
                    }
                }
            }
            //sprawdzanie czy juz czas na przygotowanie joba
            if ((DateTime.Now - lastTifFileInCurrentJob).TotalMilliseconds >= cfg.input_timeout * 1000)
            {
                StartTifSeparationsJob(currentTifsJob, cfg, sch);
                currentTifsJob.Clear();
                lastTifFileInCurrentJob = DateTime.Now;
            }
        }

        /// <summary>
        /// Processes one assembled batch: posts a Start message, runs RunTifSeparationFiles on the
        /// files, then moves or deletes them. The caller clears the list after this returns.
        /// </summary>
        private void StartTifSeparationsJob(List<Models.TifFileDetails> currentTifsJob, Models.Config cfg, Models.JobNameScheme sch)
        {   //nie ma plików nie ma pracy
            if (currentTifsJob.Count <= 0) return;
            myMessage info = new myMessage();
            try
            {
                DateTime timeNow = DateTime.Now;
                info.messageType = GetMessageType(cfg);
                info.job_name = ExtendedMethods.ReplaceSpecialCharacters(currentTifsJob[0].FullJobName);
                // The id is "Log_" followed by the current time to the millisecond and the cleaned
                // job name; it is handed to the processor together with timeNow.
                info.id = string.Format("Log_{0}_{1}", timeNow.ToString("yyyy-MM-ddTHH:mm:ss.fff"), info.job_name);
                info.config = cfg;
                info.message = "success";
                info.scheme = sch;
                info.actionType = Classes.myMessage.ActionType.Start;

                // The Start message is posted before processing begins; if processing fails, the
                // same info object is posted again with EndError.
                AppMessages.Message = info;


                // The processor receives info by ref; the using block only waits 100 ms before
                // disposing it.
                using (RunTifSeparationFiles trdFile = new RunTifSeparationFiles(currentTifsJob, cfg, sch, info.id, timeNow, ref info))
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
            catch (Exception ex)
            {
                info.actionType = Classes.myMessage.ActionType.EndError;
                info.message = "Start tiff run failed!";
                AppMessages.Message = info;
                LogFiles.SaveLogFile(string.Format("runPDF file: {0}", ex.Message), LogFiles.LOG_FAILED);
                // If starting fails, every file of the batch is sent to the error location and
                // deleted from temp, and the file handling below is skipped.
                currentTifsJob.ForEach(ff =>
                {
                    Tools.FileMoveError(ff.filePath, true);
                    Tools.FileDelete(ff.filePath);
                });
                return;
            }
            try
            {
                System.Threading.Thread.Sleep(100);
                // The setting is compared case-insensitively, and "move" applies only when
                // file_move_path exists.
                if (cfg.file_after_precessing.ToLower() == "move" && Directory.Exists(cfg.file_move_path))
                {
                    currentTifsJob.ForEach(ff => Tools.FileMove(ff.filePath, Path.Combine(cfg.file_move_path, Path.GetFileName(ff.filePath)), true));
                }
                else
                    if (cfg.file_after_precessing.ToLower() == "delete")
                {
                    currentTifsJob.ForEach(ff => Tools.FileDelete(ff.filePath));
                }
                // This last delete removes temp files in any case not handled above, such as an
                // unknown setting or a missing move folder.
                currentTifsJob.ForEach(ff => Tools.FileDelete(ff.filePath));
            }
            catch (Exception ex)
            {
                info.actionType = Classes.myMessage.ActionType.EndError;
                info.message = "Detele tiff faild!";
                AppMessages.Message = info;
                LogFiles.SaveLogFile(string.Format("runPDF file manegement: {0}", ex.Message), LogFiles.LOG_FAILED);
                currentTifsJob.ForEach(ff => Tools.FileDelete(ff.filePath));
            }
        }

        /// <summary>
        /// Preview PDFs are processed directly from the input folder, with no move to temp and no
        /// Start message.
        /// </summary>
        private void StartPDF4Preview(string input_folder, Models.Config cfg, Models.JobNameScheme sch)
        {
            //sprwdzanie czy sa dostepne pliki w folderze wejsciowym
            foreach (string file in Directory.GetFiles(input_folder, "*.pdf"))
            {
                // A file still being copied in is left for a later pass.
                if (Tools.IsFileComplete(file))
                    StartPDF4PreviewFile(file, cfg, sch);
            }
        }

        private void StartPDF4PreviewFile(string filePath, Models.Config cfg, Models.JobNameScheme sch)
        {
            bool success = false;
            try
            {
                // success comes from the RunPDFPreviewFile instance. An exception while creating
                // or disposing it sends the file to the error location and removes it.
                using (RunPDFPreviewFile trdFile = new RunPDFPreviewFile(filePath, cfg, sch))
                {
                    success = trdFile.success;
                }
            }
            catch (Exception ex)
            {
                LogFiles.SaveLogFile(string.Format("PPF4Preview: {0}", ex.Message), LogFiles.LOG_FAILED);
                Tools.FileMoveError(filePath, true);
                Tools.FileDelete(filePath);
                return;
            }
            try
            {
                System.Threading.Thread.Sleep(100);
                // A file that did not convert is also sent to the error location. In either case
                // it is deleted from the input folder so it is not picked up again.
                if (!success)
                {
                    LogFiles.SaveLogFile(string.Format("PPF4Preview failed convert file {0}", filePath), LogFiles.LOG_FAILED);
                    Tools.FileMoveError(filePath, true);
                }
                Tools.FileDelete(filePath);
            }
            catch (Exception ex)
            {
                LogFiles.SaveLogFile(string.Format("PPF4Preview file manegement: {0}", ex.Message), LogFiles.LOG_FAILED);
                Tools.FileDelete(filePath);
            }
        }

        /// <summary>
        /// Compares element by element with string equality, so order matters: {"a","b"} and
        /// {"b","a"} are not equal.
        /// </summary>
        public bool IsEqual(string[] firstArray, string[] secondArray)
        {
            if (firstArray.Length != secondArray.Length) return false;

            for (int i = 0; i < firstArray.Length; i++)
            {
                if (firstArray[i] != secondArray[i]) return false;
            }

            return true;
        }

        private void StartPDF(string input_folder, Models.Config cfg, Models.JobNameScheme sch)
        {

            var PDFfiles = Directory.GetFiles(input_folder, "*.pdf");
            // The licence check runs only when PDFs are present, coverage calculation is on, the
            // pro version is active and License_GS_v is not 2.
            if (PDFfiles.Count() > 0 && cfg.calculate_coverage && ConfigBase.pro_version && ConfigBase.License_GS_v != 2)
            {
                TimeSpan span = (DateTime.Now - ConfigBase.DongleCreation);
                // Once the dongle is more than 60 days old, each PDF in the folder triggers the
                // licence dialog and a "Not registered" EndError message. The file is deleted
                // without processing, whether or not it is complete, and the pass ends.
                if (span.Days > 60)
                {
                    foreach (string file in PDFfiles)
                    {
                        DraviTix.Forms.CefObjectTools.PostMessage(ConfigBase.chromeBrowser, "openLicenseInfoPlot", JsonConvert.SerializeObject("true"));
                        myMessage info = new myMessage();
                        DateTime timeNow = DateTime.Now;
                        info.messageType = GetMessageType(cfg);
                        info.job_name = ExtendedMethods.ReplaceSpecialCharacters(Path.GetFileNameWithoutExtension(file));
                        info.id = string.Format("Log_{0}_{1}", timeNow.ToString("yyyy-MM-ddTHH:mm:ss.fff"), info.job_name);
                        info.config = cfg;
                        info.message = "Not registered";
                        info.scheme = sch;
                        info.actionType = Classes.myMessage.ActionType.EndError;
                        AppMessages.Message = info;
                        Tools.FileDelete(file);
                    }
                    return;
                }
            }
            // Without the pro version, coverage calculation is switched off on this config object
            // before any file runs.
            if (!ConfigBase.pro_version) { cfg.calculate_coverage = false; }
            //sprwdzanie czy sa dostepne pliki w folderze wejsciowym
            foreach (string file in PDFfiles)
            {
                if (Tools.IsFileComplete(file))
                {
                    //przygotowanie do pracy
                    string tmpFile = Path.Combine(ConfigBase.PathTemp, Path.GetFileName(file));
                    // The PDF is moved to temp before processing, so later passes no longer see it
                    // in the input folder.
                    Tools.FileMove(file, tmpFile, true);

                    if (ConfigBase.LogActive) { LogFiles.CopyFile(tmpFile); }
                    StartPDFPage(tmpFile, cfg, sch);
                }
            }
        }

        private void StartPDFPage(string sfile, Models.Config cfg, Models.JobNameScheme sch)
        {
            myMessage info = new myMessage();
            try
            {
                DateTime timeNow = DateTime.Now;
                info.messageType = GetMessageType(cfg);
                info.job_name = ExtendedMethods.ReplaceSpecialCharacters(Path.GetFileNameWithoutExtension(sfile));
                info.id = string.Format("Log_{0}_{1}", timeNow.ToString("yyyy-MM-ddTHH:mm:ss.fff"), info.job_name);
                info.config = cfg;
                info.message = "success";
                info.scheme = sch;
                info.actionType = Classes.myMessage.ActionType.Start;
                AppMessages.Message = info;

                // As with TIFF batches, the processor receives info by ref and is disposed after a
                // 100 ms wait.
                using (RunPDFFile trdFile = new RunPDFFile(sfile, cfg, sch, info.id, timeNow, ref info))
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
            catch (Exception ex)
            {
                info.actionType = Classes.myMessage.ActionType.EndError;
                info.message = "Start pdf failed!";
                AppMessages.Message = info;
                LogFiles.SaveLogFile(string.Format("runPDF file: {0}", ex.Message), LogFiles.LOG_FAILED);
                Tools.FileMoveError(sfile, true);
                Tools.FileDelete(sfile);
                return;
            }
            try
            {
                System.Threading.Thread.Sleep(100);
                // "move" applies only when the move folder exists; the final delete removes the
                // temp file when neither branch did.
                if (cfg.file_after_precessing.ToLower() == "move" && Directory.Exists(cfg.file_move_path))
                {
                    Tools.FileMove(sfile, Path.Combine(cfg.file_move_path, Path.GetFileName(sfile)), true);
                }
                else
                    if (cfg.file_after_precessing.ToLower() == "delete")
                {
                    Tools.FileDelete(sfile);
                }
                Tools.FileDelete(sfile);
            }
            catch (Exception ex)
            {
                info.actionType = Classes.myMessage.ActionType.EndError;
                info.message = "Delete pdf file failed!";
                AppMessages.Message = info;
                LogFiles.SaveLogFile(string.Format("runPDF file manegement: {0}", ex.Message), LogFiles.LOG_FAILED);
                Tools.FileDelete(sfile);
            }
        }

        private myMessage.MessageType GetMessageType(Models.Config cfg)
        {
            // Coverage with preview gives pdfpreviewLog, coverage alone gives pdfLog, preview
            // alone gives previewLog, and neither gives none.
            if (cfg.calculate_coverage && cfg.pdf4preview) { return myMessage.MessageType.pdfpreviewLog; }
            else
                if (cfg.calculate_coverage) { return myMessage.MessageType.pdfLog; }
            else
                if (cfg.pdf4preview) { return myMessage.MessageType.previewLog; }
            return myMessage.MessageType.none;
        }

        private void StartPPF(string input_folder, Models.Config cfg, Models.JobNameScheme sch)
        {
            //sprwdzanie czy sa dostepne pliki w folderze wejsciowym
            foreach (string file in Directory.GetFiles(input_folder, "*.ppf"))
            {
                if (Tools.IsFileComplete(file))
                {
                    //przygotowanie do pracy
                    string tmpFile = Path.Combine(ConfigBase.PathTemp, Path.GetFileName(file));
                    // The PPF is moved to temp and, when logging is active, copied to the log
                    // before it is processed.
                    Tools.FileMove(file, tmpFile, true);
                    if (ConfigBase.LogActive) { LogFiles.CopyFile(tmpFile); }
                    try
                    {
                        // The config is reloaded for each file so that changes made while a batch
                        // is running are used. If it has been removed, the file goes back to the
                        // input folder and the rest of the batch waits for a later pass.
                        cfg = DraviTix.Classes.Config.ConfigBase.GetConfig(cfg.id);
                        if (cfg == null) { Tools.FileMove(tmpFile, file, true); break; }
                        using (RunPPFFile trdFile = new RunPPFFile(tmpFile, cfg, sch)) { }
                        System.Threading.Thread.Sleep(100);
                    }
                    catch (OutOfMemoryException exOut)
                    {
                        // Running out of memory ends this pass's batch without moving or deleting
                        // the temp file; the remaining PPFs wait for a later pass.
                        LogFiles.SaveLogFile(string.Format("runPPF file manegement out of memory: {0}", exOut.Message), LogFiles.LOG_FAILED);
                        break;
                    }
                    catch (Exception ex)
                    {
                        // Any other error sends the file to the error location, removes it from
                        // temp and also ends the batch for this pass.
                        LogFiles.SaveLogFile(string.Format("runPPF: {0}", ex.Message), LogFiles.LOG_FAILED);
                        //add file to error
                        Tools.FileMoveError(tmpFile, true);
                        Tools.FileDelete(tmpFile);
                        break;
                    }
                    try
                    {
                        System.Threading.Thread.Sleep(100);
                        // Unlike the PDF and TIFF handlers, any setting other than "delete" moves
                        // the processed PPF whenever file_move_path exists. The delete that
                        // follows covers every other case.
                        if (cfg.file_after_precessing.ToLower() != "delete" && Directory.Exists(cfg.file_move_path))
                        {
                            Tools.FileMove(tmpFile, Path.Combine(cfg.file_move_path, Path.GetFileName(tmpFile)), true);
                        }
                        Tools.FileDelete(tmpFile);
                    }
                    catch (Exception ex)
                    {
                        LogFiles.SaveLogFile(string.Format("runPPF file manegement: {0}", ex.Message), LogFiles.LOG_FAILED);
                        Tools.FileDelete(tmpFile);
                    }
                }
            }
        }

        #endregion

    }

}

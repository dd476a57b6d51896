using System;
using System.IO;
using System.Threading;
using System.Net.Sockets;
using System.Windows.Forms;

namespace DraviTix.Classes
{
    /// <summary>
    /// Files management
    /// </summary>
    internal class FilesManagement
    {
        private bool runningThread = false;

        private string InputPath = "";
        /// <summary>
        /// Start/Stop thread
        /// </summary>
        public void Start(string _path)
        {
            InputPath = _path;
            runningThread = true;
            Thread th = new Thread(SearchThread);
            th.Start();
        }
        public void Stop()
        {
            runningThread = false;
        }
        public bool IsRunning()
        {
            return runningThread;
        }

        /// <summary>
        /// Searching for new files for precessing in input dir
        /// </summary>
        private void SearchThread()
        {

            string szPathFileSetConnector = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "DI", Application.ProductName, Application.ProductName + ".ini");
            string szPathFilePPF = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/DI/InkzonePerfect8/pressconnection.xml";
            string szPathFileXML = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "DI", "InkZonePerfect8", "IZXMLConnector", "IZXMLConnector.ini");

            DateTime lastModifyPCFile = DateTime.Now;
            DateTime lastModifyPPFFile = DateTime.MinValue;
            DateTime lastModifyXMLFile = DateTime.MinValue;

            while (runningThread) {
                try
                {
                    lastModifyPCFile = File.GetLastWriteTime(szPathFilePPF);
                    if (lastModifyPPFFile != lastModifyPCFile)
                    {
                        lastModifyPPFFile = lastModifyPCFile;
                        ConfigFile.ReadPressConnectionFile();
                    }
                    Thread.Sleep(100);
                }
                catch (Exception e)
                {
                    LogFiles.SaveLogFile("Failed PPF thread: " + e.Message, LogFiles.LOG_INFO);
                }
            }
        }
    }
}

using DraviTix.Classes.Config;
using System;
using System.IO;
using System.Windows.Forms;

namespace DraviTix.Classes
{
    internal class LogFiles
    {
        public const int LOG_FAILED = 1;
        public const int LOG_INFO = 3;

        private static string m_strLogPath;
        private static bool logTypeText = true;
        private static object csFileLock = new object();

        public LogFiles(string filePath)
        {
            m_strLogPath = filePath;
        }

        /// <summary>
        /// Update log file path
        /// </summary>
        public static string m_LogPath
        {
            get { return m_strLogPath; }
            set { m_strLogPath = value; }
        }

        /// <summary>
        /// Save butes data into log Files
        /// </summary>
        /// <param name="_cmd"></param>
        /// <param name="_size"></param>
        public static void SaveLogFile(byte[] _cmd, int _size, int _color)
        {
            if (!ConfigBase.LogActive)
                return;

            string log;
            string path;
            DateTime dtNow = DateTime.Now;
            dtNow = dtNow.ToLocalTime();
            log = dtNow.ToString("yyyy-MM-dd HH:mm:ss # ");
            log += BitConverter.ToString(_cmd, 0, _size);

            path = m_strLogPath + "/" + dtNow.ToString("yyyyMMdd") + "_log.html";

            if (logTypeText)
            {
                path = m_strLogPath + "/" + dtNow.ToString("yyyyMMdd") + "_log.txt";

                switch (_color)
                {
                    case 4://yellow
                        log = "info1:  " + log;
                        break;
                    case 2://blue
                        log = "message: " + log;
                        break;
                    case LOG_FAILED://red
                        log = "failed:  " + log;
                        break;
                    default:
                        log = "info:  " + log;
                        break;
                }
                log += "\n";
            }
            else
            {
                string tmpcol;
                switch (_color)
                {
                    case 4://yellow
                        tmpcol = "yellow";
                        break;
                    case 2://blue
                        tmpcol = "blue";
                        break;
                    case LOG_FAILED://red
                        tmpcol = "red";
                        break;
                    default:
                        tmpcol = "green";
                        break;
                }

                log = "<span style='color:" + tmpcol + "'>" + log + "</span>";
                log += "</BR>";
            }

            WriteFile(path, log);
        }
        /// <summary>
        /// Append String into log file
        /// </summary>
        /// <param name="_message"></param>
        /// <param name="_color"></param>
        public static void SaveLogFile(string _message, int _color)
        {
            if (!ConfigBase.LogActive)
                return;

            string log;
            string path;
            DateTime dtNow = DateTime.Now;
            dtNow = dtNow.ToLocalTime();
            log = dtNow.ToString("yyyy-MM-dd HH:mm:ss ");
            log += _message;

            //New Log File
            path = m_strLogPath + "/" + dtNow.ToString("yyyyMMdd") + "_log.html";

            //Color
            if (logTypeText)
            {
                path = m_strLogPath + "/" + dtNow.ToString("yyyyMMdd") + "_log.txt";

                switch (_color)
                {
                    case 4://yellow
                        log = "info1:  " + log;
                        break;
                    case 2://blue
                        log = "message: " + log;
                        break;
                    case LOG_FAILED://red
                        log = "failed:  " + log;
                        break;
                    default:
                        log = "info:  " + log;
                        break;
                }
                log += "\n";
            }
            else
            {
                string tmpcol;
                switch (_color)
                {
                    case 4://yellow
                        tmpcol = "yellow";
                        break;
                    case 2://blue
                        tmpcol = "blue";
                        break;
                    case LOG_FAILED://red
                        tmpcol = "red";
                        break;
                    default:
                        tmpcol = "green";
                        break;
                }

                log = "<span style='color:" + tmpcol + "'>" + log + "</span>";
                log += "</BR>";
            }

            WriteFile(path, log);
        }

        /// <summary>
        /// Write into log File
        /// </summary>
        /// <param name="path">Path of log File</param>
        /// <param name="content">Content which should be written in Log File</param>
        private static void WriteFile(string _path, string _content)
        {
            if (!ConfigBase.LogActive)
                return;

            lock (csFileLock)
            {
                try
                {
                    StreamWriter file = new StreamWriter(_path, true);
                    file.Write(_content);
                    file.Close();
                }
                catch (Exception exc)
                {
                    throw exc;
                }
            }
        }

        /// <summary>
        /// Create new log file
        /// </summary>
        public static void CreatNewLogFile()
        {
            if (!ConfigBase.LogActive)
                return;

            string sPathFileNewName = $"{m_strLogPath}/{DateTime.Now.ToLocalTime():yyyyMMdd}_log." + (logTypeText ? "txt" : "html");
            string sPathFileOldName = $"{m_strLogPath}/{DateTime.Now.ToLocalTime():yyyyMMdd_HHmmss}_log." + (logTypeText ? "txt" : "html");

            Tools.FileMove(sPathFileNewName, sPathFileOldName, true);
            Tools.FileDelete(sPathFileNewName);

            DateTime dtNow = DateTime.Now;
            dtNow = dtNow.AddDays(-10);
            long.TryParse(dtNow.ToString("yyyyMMdd"), out long oldestKept);
            foreach (string file in Directory.GetFiles(m_strLogPath, logTypeText ? "*.txt" : "*.html"))
            {
                string p = Path.GetFileName(file);
                try
                {
                    if (p.Length > 8)
                    {
                        long.TryParse(p.Substring(0, 8), out long fileDay);
                        if (fileDay > 2000 && (oldestKept > fileDay))
                        {
                            Tools.FileDelete(file);
                        }
                    }
                }
                catch(IOException error)
                {
                    SaveLogFile("delete old log files" + error.Message, LogFiles.LOG_FAILED);
                }
            }
        }

        public static void DeleteAllLogs(int _olderThenDays)
        {
            foreach (string file in Directory.GetFiles(m_strLogPath, "*.*"))
            {
                string p = Path.GetFileName(file);
                if (p.Length > 8)
                {
                    DateTime dtNow = DateTime.Now;
                    DateTime logTime;
                    DateTime.TryParse($"{p.Substring(0, 4)}/{p.Substring(4, 2)}/{p.Substring(6, 2)}", out logTime);

                    if (dtNow.Subtract(logTime).Days > _olderThenDays)
                    {
                        try { Tools.FileDelete(file); }
                        catch (Exception exc) { SaveLogFile($"delete all logs - {exc.ToString()}", LogFiles.LOG_FAILED); }
                    }
                }
            }

        }

        public static void CopyFile(string _source)
        {
            try
            {
                File.Copy(_source, Path.Combine(m_strLogPath, DateTime.Now.ToString("yyyyMMddHHmmss_") + Path.GetFileName(_source)));
                DeleteAllLogs(10);
            }
            catch
            {
            }
        }
    }
}

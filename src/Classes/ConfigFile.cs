using DraviTix.Classes.Config;
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace DraviTix.Classes
{
    internal class ConfigFile
    {

        /// <summary>
        /// Settings of the application
        /// </summary>
        private struct SectionPair
        {
            public string Section;
            public string Key;
        }
        #region Constructors

        public ConfigFile()
        {
            m_strCfgPathFile = "";
            m_strPath_InputJ = "";
            m_strPath_GhostScript = "";
            m_strIPAddress = "127.0.0.1";
            m_strPort = "5984";
            m_Width = 0;
            m_Height = 0;
            m_OffsetBottom = 0;
            m_Rotation = 0;
            m_Negative = false;
            m_Mirror = false;
            m_StripSize = 0.5;
            m_LogActive = false;
            iErrorState = 16;
        }
        #endregion

        #region Load/Save file
        /// <summary>
        /// Load configuration file into memory
        /// </summary>
        /// <param name="_FilePath"></param>
        public static void LoadFile(string _FilePath)
        {
            TextReader tr = null;
            string strLine = null;
            string strCurrentSectionName = null;
            string[] stParts = null;

            keyPairs.Clear();
            m_strCfgPathFile = _FilePath;

            if (File.Exists(m_strCfgPathFile))
            {
                try
                {
                    tr = new StreamReader(m_strCfgPathFile);
                    strLine = tr.ReadLine();

                    while (strLine != null)
                    {
                        strLine = strLine.Trim();

                        if (strLine != "")
                        {
                            if (strLine.StartsWith("[") && strLine.EndsWith("]"))
                                strCurrentSectionName = strLine.Substring(1, strLine.Length-2);
                            else
                            {
                                stParts = strLine.Split(new char[] { '=' }, 2);

                                SectionPair sectionPair;
                                string strValue = null;

                                if (strCurrentSectionName == null)
                                    strCurrentSectionName = "ROOT";

                                sectionPair.Section = strCurrentSectionName.ToUpper();
                                sectionPair.Key = stParts[0].ToUpper();

                                if (stParts.Length > 1)
                                    strValue = stParts[1];

                                keyPairs.Add(sectionPair, strValue);
                            }
                        }

                        strLine = tr.ReadLine();
                    }
                }
                catch (Exception exc)
                {
                    LogFiles.SaveLogFile("Error read config file! " + exc.Message, LogFiles.LOG_FAILED);
                    throw exc;
                }
                finally
                {
                    if (tr != null)
                        tr.Close();
                }
            }

            LoadItems();
        }

        /// <summary>
        /// Returns setting value if Key doesn't exist then create new in setting file
        /// </summary>
        /// <param name="sectionName">Header key in INI file</param>
        /// <param name="settingName">Key name in INI file</param>
        /// <param name="Default">Default value if key is not present in ini file</param>
        /// <returns>Value that is stored in INI file with provided key</returns>
        private static string GetSetting(string sectionName, string settingName, string Default)
        {
            SectionPair sectionPair;
            sectionPair.Section = sectionName.ToUpper();
            sectionPair.Key = settingName.ToUpper();
            string strReturnStrValue = "";

            if (keyPairs.ContainsKey(sectionPair))
                strReturnStrValue = (string)keyPairs[sectionPair];
            else
            {
                // not found, then assign default value 
                strReturnStrValue = Default;
                //update ini with new setting
                AddSetting(sectionName, settingName, strReturnStrValue);
            }
              
            return strReturnStrValue;
        }
        /// <summary>
        /// Returns setting value if Key doesn't exist then create new in setting file
        /// </summary>
        /// <param name="sectionName">Header key in INI file</param>
        /// <param name="settingName">Key name in INI file</param>
        /// <param name="Default">Default value if key is not present in ini file</param>
        /// <returns>Value that is stored in INI file with provided key</returns>
        private static int GetSetting(string sectionName, string settingName, int Default)
        {
            SectionPair sectionPair;
            sectionPair.Section = sectionName.ToUpper();
            sectionPair.Key = settingName.ToUpper();
            int iReturnStrValue = 0;

            if (keyPairs.ContainsKey(sectionPair))             
                int.TryParse((string)keyPairs[sectionPair], out iReturnStrValue);
            else
            {
                // not found, then assign default value 
                iReturnStrValue = Default;
                //update ini with new setting
                AddSetting(sectionName, settingName, iReturnStrValue.ToString());
            }
            return iReturnStrValue;
        }
        /// <summary>
        /// Returns setting value if Key doesn't exist then create new in setting file
        /// </summary>
        /// <param name="sectionName">Header key in INI file</param>
        /// <param name="settingName">Key name in INI file</param>
        /// <param name="Default">Default value if key is not present in ini file</param>
        /// <returns>Value that is stored in INI file with provided key</returns>
        private static double GetSetting(string sectionName, string settingName, double Default)
        {
            SectionPair sectionPair; 
            sectionPair.Section = sectionName.ToUpper();
            sectionPair.Key = settingName.ToUpper();
            double dReturnStrValue = 0.0;

            if (keyPairs.ContainsKey(sectionPair))
                double.TryParse((string)keyPairs[sectionPair], out dReturnStrValue);
            else
            {
                // not found, then assign default value 
                dReturnStrValue = Default;
                //update ini with new setting
                AddSetting(sectionName, settingName, dReturnStrValue.ToString());
            }
            return dReturnStrValue;
        }
        /// <summary>
        /// Returns setting value if Key doesn't exist then create new in setting file
        /// </summary>
        /// <param name="sectionName">Header key in INI file</param>
        /// <param name="settingName">Key name in INI file</param>
        /// <param name="Default">Default value if key is not present in ini file</param>
        /// <returns>Value that is stored in INI file with provided key</returns>
        private static bool GetSetting(string sectionName, string settingName, bool Default)
        {
            SectionPair sectionPair;
            sectionPair.Section = sectionName.ToUpper();
            sectionPair.Key = settingName.ToUpper();
            bool bBoolSetting = Default;

            if (keyPairs.ContainsKey(sectionPair))
                bBoolSetting = ((string)keyPairs[sectionPair]).Trim() == "1";
            else
                AddSetting(sectionName, settingName, bBoolSetting ? "1" : "0");


            return bBoolSetting;
        }

        /// <summary>
        /// Add or update setting with given value
        /// </summary>
        /// <param name="sectionName">Section name in ini setting file</param>
        /// <param name="settingName">Key in setting file</param>
        /// <param name="settingValue">Value that will be inserted in setting file</param>
        private static void AddSetting(string sectionName, string settingName, string settingValue)
        {
            SectionPair sectionPair;
            sectionPair.Section = sectionName.ToUpper();
            sectionPair.Key = settingName.ToUpper();

            if (keyPairs.ContainsKey(sectionPair))
                keyPairs[sectionPair] = settingValue;
            else
                keyPairs.Add(sectionPair, settingValue);
        }

        /// <summary>
        /// Delete setting
        /// </summary>
        /// <param name="sectionName">Section name in ini setting file</param>
        /// <param name="settingName">Key in setting file</param>
        private static void DeleteSetting(string sectionName, string settingName)
        {
            SectionPair sectionPair;
            sectionPair.Section = sectionName.ToUpper();
            sectionPair.Key = settingName.ToUpper();

            if (keyPairs.ContainsKey(sectionPair))
                keyPairs.Remove(sectionPair);
        }

        /// <summary>
        /// Path for executables, toolExec and GhostScript; this machine's address (LocalIP)
        /// </summary>
        private static void LoadItems()
        {
            ConfigBase.LocalIP = GetSetting(m_const.GENERAL, m_const.LOCALIP, "");
            m_strPath_GhostScript = Path.Combine(Application.StartupPath, "gsc.exe");

            if (!File.Exists(m_strPath_GhostScript))
            {
                LogFiles.SaveLogFile("missing:" + m_strPath_GhostScript, LogFiles.LOG_FAILED);
                m_strPath_GhostScript = "";
            }
        }

        /// <summary>
        /// Saving configuration on ConfigFile 
        /// </summary>
        public static void SaveFile()
        {
            ArrayList arrLines = new ArrayList();
            string tmp = "";

            tmp += "[" + m_const.GENERAL + "]\r\n";
            try
            {
                StreamWriter szrtmp = new StreamWriter(m_strCfgPathFile);
                szrtmp.Write(tmp);
                szrtmp.Close();
            }
            catch (Exception exc)
            {
                LogFiles.SaveLogFile("Error save config file! " + exc.Message, LogFiles.LOG_FAILED);
                throw exc;
            }
        }

        /// <summary>
        /// Fill GhostScript path if not in settings
        /// </summary>
        private static void FillGhostScriptPath()
        {
            try
            {
                if (!File.Exists(m_strPath_GhostScript))
                {
                    string strProgramPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
                    if (!Directory.Exists(strProgramPath))
                        strProgramPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

                    string strFindPath = "";
                    string[] directories = Directory.GetDirectories(Path.Combine(strProgramPath, "gs"));

                    for (int j = directories.Count() - 1; j >= 0; j--)
                    {
                        strFindPath = Path.Combine(strProgramPath, "gs", directories[j], "bin", "gswin32c.exe");
                        if (File.Exists(strFindPath))
                            break;
                    }
                    m_strPath_GhostScript = strFindPath;
                }
            }
            catch { }
        }
        #endregion

        #region Properties

        /// <summary>
        /// GhostScript path
        /// </summary>
        public static string Path_GhostScript
        {
            get { return m_strPath_GhostScript; }
            set
            {
                m_strPath_GhostScript = value;
                AddSetting(m_const.GENERAL, m_const.PATHGOSTSCRIPT, m_strPath_GhostScript);
            }
        }

        /// <summary>
        /// Path for temporary jobs for splitting
        /// </summary>
        private static string Path_InputJob
        {
            get { return m_strPath_InputJ; }
            set
            {
                m_strPath_InputJ = value;
                AddSetting(m_const.GENERAL, m_const.PATHINPUTJOB, m_strPath_InputJ);
            }
        }
        /// <summary>
        /// Client IP
        /// </summary>
        private static string IPAddress
        {
            get { return m_strIPAddress; }
            set
            {
                m_strIPAddress = value;
                AddSetting(m_const.GENERAL, m_const.IPADDRESS, m_strIPAddress);
            }
        }
        /// <summary>
        /// Client port
        /// </summary>
        private static string Port
        {
            get { return m_strPort; }
            set
            {
                m_strPort = value;
                AddSetting(m_const.GENERAL, m_const.PORT, m_strPort);
            }
        }
        /// <summary>
        /// Default Width
        /// </summary>
        private static double Width
        {
            get { return m_Width; }
            set
            {
                m_Width = value;
                AddSetting(m_const.GENERAL, m_const.WIDTH, m_Width.ToString("0.00"));
            }
        }
        /// <summary>
        /// Default Height
        /// </summary>
        private static double Height
        {
            get { return m_Height; }
            set
            {
                m_Height = value;
                AddSetting(m_const.GENERAL, m_const.HEIGHT, m_Height.ToString("0.00"));
            }
        }
        /// <summary>
        /// Default Offset Bottom
        /// </summary>
        private static double OffsetBottom
        {
            get { return m_OffsetBottom; }
            set
            {
                m_OffsetBottom = value;
                AddSetting(m_const.GENERAL, m_const.OFFSETBOTTOM, m_OffsetBottom.ToString("0.00"));
            }
        }
        /// <summary>
        /// Default rotation
        /// </summary>
        private static int Rotation
        {
            get { return m_Rotation; }
            set
            {
                m_Rotation = value;
                AddSetting(m_const.GENERAL, m_const.ROTATION, m_Rotation.ToString());
            }
        }
        /// <summary>
        /// Default is negativ
        /// </summary>
        private static bool Negative
        {
            get { return m_Negative; }
            set
            {
                m_Negative = value;
                AddSetting(m_const.GENERAL, m_const.NEGATIVE, m_Negative? "1" : "0");
            }
        }
        /// <summary>
        /// Default is mirror
        /// </summary>
        private static bool Mirror
        {
            get { return m_Mirror; }
            set
            {
                m_Mirror = value;
                AddSetting(m_const.GENERAL, m_const.MIRROR, m_Mirror ? "1" : "0");
            }
        }

        /// <summary>
        /// Default Strip size
        /// </summary>
        private static double StripSize
        {
            get {
                if(m_StripSize == 0)
                    m_StripSize = 5.0;
                return m_StripSize;
            }
            set
            {
                m_StripSize = value;
                AddSetting(m_const.GENERAL, m_const.STRIPSIZE, m_StripSize.ToString("0.00"));
            }
        }
        /// <summary>
        /// Is log active
        /// </summary>
        private static bool LogActive
        {
            get { return m_LogActive; }
            set
            {
                m_LogActive = value;
                AddSetting(m_const.GENERAL, m_const.LOGACTIVE, m_LogActive ? "1" : "0");
            }
        }

        /// <summary>
        /// Update exit proccess value
        /// </summary>
        private static int ErrorState
        {
            get { return iErrorState; }
            set { iErrorState = value; }
        }
        #endregion
        #region Connector IZPlot - PressConnection.xml Tools


        public static void ReadPressConnectionFile()
        {
            string xmlpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/DI/InkzonePerfect8/pressconnection.xml";
            string tempPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/DI/InkzonePerfect8/pressconnection.servsil";

            if (!File.Exists(xmlpath))
            {
                LogFiles.SaveLogFile("PressConnection do not exist!", LogFiles.LOG_FAILED);
                return;
            }

            File.Copy(xmlpath, tempPath, true);
            string configTxt = File.ReadAllText(tempPath);
            File.Delete(tempPath);

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(configTxt);

            try
            {
                XmlNodeList nodePress = xmlDoc.GetElementsByTagName("PressName");
                if (nodePress != null && nodePress.Count > 0)
                {
                    PressName = nodePress[0].InnerText.Trim();
                    ConfigBase.LocalPressName = PressName;
                }
            }
            catch (Exception exc)
            {
                LogFiles.SaveLogFile("pressconnection: " + exc.Message, LogFiles.LOG_FAILED);
            }
        }

        #endregion
        #region Connector IZPlot - IZXMLConnector.ini Tools

        static private int KeysNumber { get; set; }
        static private double KeyWidth { get; set; }
        private static string PressName { get; set; } = "default";

        static private void ReadXMLConnectorConfig()
        {
            NameFormat = "%JOBNAME%";
            FrontDef = "Front";
            BackDef = "Back";
            SheetMarker = "";
            try
            {
                string szPathFilePPF = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "DI", "InkZonePerfect8", "IZXMLConnector", "IZXMLConnector.ini");
                string szPathFilePPF_tmp = Path.Combine(ConfigBase.PathTemp, Guid.NewGuid().ToString() + ".ini");

                File.Copy(szPathFilePPF, szPathFilePPF_tmp, true);
                TextReader tr = null;
                string strLine = null;
                if (File.Exists(szPathFilePPF_tmp))
                {
                    try
                    {
                        tr = new StreamReader(szPathFilePPF_tmp);
                        strLine = tr.ReadLine();
                        while (strLine != null)
                        {
                            strLine = strLine.Trim();
                            if (strLine != "")
                            {
                                if (!strLine.StartsWith("[") && !strLine.EndsWith("]"))
                                {
                                    string[] stParts = strLine.Split(new char[] { '=' }, 2);
                                    //General
                                    switch(stParts[0].ToUpper())
                                    {
                                        case "NAMEFORMAT":
                                            NameFormat = stParts[1];
                                            break;
                                        case "FRONTDEF":
                                            FrontDef = stParts[1];
                                            break;
                                        case "BACKDEF":
                                            BackDef = stParts[1];
                                            break;
                                        case "SHEETMARKER":
                                            SheetMarker = stParts[1];
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }

                            strLine = tr.ReadLine();
                        }
                    }
                    catch (Exception exc)
                    {
                        LogFiles.SaveLogFile("Error load XMLConnector config file! " + exc.Message, LogFiles.LOG_FAILED);
                        throw exc;
                    }
                    finally
                    {
                        if (tr != null)
                            tr.Close();

                        Tools.FileDelete(szPathFilePPF_tmp);
                    }
                }
            }
            catch
            {
            }
        }

        static private string NameFormat { get; set; }
        static private string FrontDef { get; set; }
        static private string BackDef { get; set; }
        static private string SheetMarker { get; set; }


        #endregion

        /// <summary>
        /// Collections of settings
        /// </summary>
        static Hashtable keyPairs = new Hashtable();
        // variables
        static string m_strCfgPathFile;
        static string m_strPath_InputJ;
        static string m_strPath_GhostScript;
        static string m_strIPAddress = "127.0.0.1";
        static string m_strPort = "5984";
        static double m_Width = 0;
        static double m_Height = 0;
        static double m_OffsetBottom = 0;
        static int m_Rotation = 0;
        static bool m_Negative = false;
        static bool m_Mirror = false;
        static double m_StripSize = 5.0;
        static Constants m_const = new Constants();

        static bool m_LogActive = false;
        static int iErrorState; //Exit proccess ERROR status
    }
}

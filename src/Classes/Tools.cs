using DraviTix.Classes.Config;
using DraviTix.Models;
using MyJobNameFormat;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace DraviTix.Classes
{
    /// <summary>
    /// Network, file, naming, colour and CIP3 helpers of the jobs.
    /// </summary>
    internal static class Tools
    {
        #region Network
        /// <summary>
        /// This machine's address: the INI file's LocalIP when set, else the first IPv4 address of
        /// a working interface, else the loopback address.
        /// </summary>
        public static string GetLocalIP()
        {
            if (!string.IsNullOrEmpty(ConfigBase.LocalIP))
                return ConfigBase.LocalIP;
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    continue;
                string ip = GetLocalIPv4(ni.NetworkInterfaceType);
                if (ip != "")
                    return ip;
            }
            return "127.0.0.1";
        }

        /// <summary>
        /// The INI file's LocalIP when set, else the IPv4 address of a working interface of this
        /// type, else "".
        /// </summary>
        public static string GetLocalIPv4(NetworkInterfaceType _type)
        {
            if (!string.IsNullOrEmpty(ConfigBase.LocalIP))
                return ConfigBase.LocalIP;
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.NetworkInterfaceType != _type || ni.OperationalStatus != OperationalStatus.Up)
                    continue;
                foreach (UnicastIPAddressInformation address in ni.GetIPProperties().UnicastAddresses)
                {
                    if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                        return address.Address.ToString();
                }
            }
            return "";
        }
        #endregion

        #region Files
        public static void FileDelete(string _path)
        {
            try
            {
                if (File.Exists(_path))
                    File.Delete(_path);
            }
            catch (Exception ex)
            {
                LogFiles.SaveLogFile("delete " + _path + ": " + ex.Message, LogFiles.LOG_FAILED);
            }
        }

        /// <summary>
        /// Moves the file when it exists; with _overwrite a file at the destination is replaced.
        /// </summary>
        public static void FileMove(string _source, string _destination, bool _overwrite)
        {
            try
            {
                if (!File.Exists(_source))
                    return;
                if (_overwrite && File.Exists(_destination))
                    File.Delete(_destination);
                File.Move(_source, _destination);
            }
            catch (Exception ex)
            {
                LogFiles.SaveLogFile("move " + _source + ": " + ex.Message, LogFiles.LOG_FAILED);
            }
        }

        /// <summary>
        /// Keeps a copy of a failed input in the folder "error" of the program's data folder.
        /// </summary>
        public static void FileMoveError(string _path, bool _overwrite)
        {
            try
            {
                if (!File.Exists(_path))
                    return;
                string errorPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "DI", Application.ProductName, "error");
                Directory.CreateDirectory(errorPath);
                File.Copy(_path, Path.Combine(errorPath, Path.GetFileName(_path)), _overwrite);
            }
            catch (Exception ex)
            {
                LogFiles.SaveLogFile("error copy " + _path + ": " + ex.Message, LogFiles.LOG_FAILED);
            }
        }

        public static void FileCopy(string _source, string _destination)
        {
            File.Copy(_source, _destination, true);
        }

        public static string GetUNCPath(string _path)
        {
            return Path.GetFullPath(_path);
        }

        /// <summary>
        /// True when the file exists, its size holds still for a moment and no one holds it open.
        /// </summary>
        public static bool IsFileComplete(string _path)
        {
            if (string.IsNullOrEmpty(_path) || !File.Exists(_path))
                return false;
            long length = new FileInfo(_path).Length;
            Thread.Sleep(100);
            return File.Exists(_path) && new FileInfo(_path).Length == length && _path.FileNotUse();
        }

        public static FileDetails GetFileInfo(string _path)
        {
            string name = Path.GetFileNameWithoutExtension(_path);
            return new FileDetails
            {
                Name = name,
                JobName = name,
                Owner = Environment.UserName,
                CreationDate = File.GetCreationTime(_path)
            };
        }

        /// <summary>
        /// Runs Ghostscript and waits for it; returns its exit code.
        /// </summary>
        public static int ExecuteCommandGhostScript(string _exe, string _arguments)
        {
            ProcessStartInfo psi = new ProcessStartInfo(_exe, _arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true
            };
            using (Process process = Process.Start(psi))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }
        #endregion

        #region Names and colours
        /// <summary>
        /// Job name, sheet number and side of the PPF from its file name by the scheme, with the
        /// configuration and scheme on the record.
        /// </summary>
        public static void ConvertJobName(JobNameScheme _scheme, Models.Config _config, ref PPF _ppf)
        {
            ConvertName(_scheme, _ppf.FileName, out string jobName, out string sheetNumber, out string side);
            _ppf.JobName = jobName;
            _ppf.SheetNumber = sheetNumber;
            _ppf.Side = side;
            _ppf.Config = _config;
            _ppf.SchemeName = _scheme?.id;
            _ppf.SchemeFormat = _scheme?.name_format;
        }

        public static void ConvertJobName(JobNameScheme _scheme, Models.Config _config, ref PDF4Preview _pdf)
        {
            ConvertName(_scheme, _pdf.FileName, out string jobName, out string sheetNumber, out string side);
            _pdf.JobName = jobName;
            _pdf.SheetNumber = sheetNumber;
            _pdf.Side = side;
            _pdf.ConfigName = _config?.id;
            _pdf.SchemeName = _scheme?.id;
            _pdf.SchemeFormat = _scheme?.name_format;
            _pdf.WaitingTime4JobName = _config?.waiting_time4job_name ?? 12;
        }

        private static void ConvertName(JobNameScheme _scheme, string _fileName, out string _jobName, out string _sheetNumber, out string _side)
        {
            JobNameScheme scheme = _scheme ?? new JobNameScheme { name_format = "%JOBNAME%", front_def = "Front", back_def = "Back" };
            JobNameFormat.GetJobNameSheetSide(_fileName, scheme.name_format, scheme.front_def, scheme.back_def, scheme.sheet_marker, scheme.color_marker,
                out _jobName, out _sheetNumber, out _side, out _);
            _jobName = _jobName.ReplaceSpecialCharacters();
        }

        /// <summary>
        /// True for the four process inks, by name or by an alias of the colour map.
        /// </summary>
        public static bool IsSolid(string _name)
        {
            ColorMap map = ConfigBase.colorMap ?? new ColorMap();
            var solids = new Dictionary<string, List<string>> { { "Cyan", map.cyan }, { "Magenta", map.magenta }, { "Yellow", map.yellow }, { "Black", map.black } };
            foreach (var solid in solids)
            {
                SolidDefinition definition = new SolidDefinition(solid.Key);
                solid.Value.ForEach(alias => definition.AddDefinition(alias));
                if (definition.FindDefinition(_name))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when a rule of ConfigBase.TransparentColors matches the ink name: its whole name,
        /// its start or its end, ignoring case.
        /// </summary>
        public static bool IsTransparentColor(string _name)
        {
            return (ConfigBase.TransparentColors ?? new List<TransparentColor>()).Any(rule =>
            {
                if (string.IsNullOrEmpty(rule.text))
                    return false;
                switch ((TransparentColor.enmSearchType)rule.type)
                {
                    case TransparentColor.enmSearchType.FullName:
                        return _name.Equals(rule.text, StringComparison.OrdinalIgnoreCase);
                    case TransparentColor.enmSearchType.NameStarts:
                        return _name.StartsWith(rule.text, StringComparison.OrdinalIgnoreCase);
                    case TransparentColor.enmSearchType.NameEnds:
                        return _name.EndsWith(rule.text, StringComparison.OrdinalIgnoreCase);
                    default:
                        return false;
                }
            });
        }
        #endregion

        #region CIP3 values
        public static string ByteArrayToHexString(byte[] _data)
        {
            return BitConverter.ToString(_data).Replace("-", string.Empty);
        }

        /// <summary>
        /// Text of a string "(...)" with its escapes resolved, a name "/X" without its slash, or the
        /// value as written.
        /// </summary>
        public static bool GetFileValue(string _text, string _key, int _start, string _end, out string _value)
        {
            _value = "";
            if (!FindValue(_text, _key, _start, _end, out string raw))
                return false;
            _value = ReadTokens(raw).FirstOrDefault() ?? "";
            return true;
        }

        /// <summary>
        /// False when the key is absent or its value is no number.
        /// </summary>
        public static bool GetFileValue(string _text, string _key, int _start, string _end, out double _value)
        {
            _value = 0;
            return FindValue(_text, _key, _start, _end, out string raw)
                && double.TryParse(raw.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out _value);
        }

        /// <summary>
        /// The numbers of an array "[1 2 3]"; an empty list when the key is absent.
        /// </summary>
        public static bool GetFileValue(string _text, string _key, int _start, string _end, out List<double> _value)
        {
            _value = new List<double>();
            if (!FindValue(_text, _key, _start, _end, out string raw))
                return false;
            foreach (string token in ReadTokens(raw))
            {
                if (double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out double d))
                    _value.Add(d);
            }
            return true;
        }

        /// <summary>
        /// The strings and names of an array "[(Cyan) /Black]"; an empty list when the key is absent.
        /// </summary>
        public static bool GetFileValue(string _text, string _key, int _start, string _end, out List<string> _value)
        {
            _value = new List<string>();
            if (!FindValue(_text, _key, _start, _end, out string raw))
                return false;
            _value = ReadTokens(raw);
            return true;
        }

        /// <summary>
        /// The text between the key and the end word (e.g. "def"), skipping the end word inside
        /// strings and arrays.
        /// </summary>
        private static bool FindValue(string _text, string _key, int _start, string _end, out string _raw)
        {
            _raw = "";
            int pos = _start;
            while (true)
            {
                pos = _text.IndexOf(_key, pos, StringComparison.Ordinal);
                if (pos < 0)
                    return false;
                pos += _key.Length;
                if (pos >= _text.Length || !char.IsLetterOrDigit(_text[pos]))
                    break;
            }
            int depth = 0;
            for (int i = pos; i < _text.Length; i++)
            {
                char c = _text[i];
                if (c == '(')
                    i = SkipString(_text, i);
                else if (c == '[' || c == '{' || c == '<')
                    depth++;
                else if (c == ']' || c == '}' || c == '>')
                    depth--;
                else if (depth <= 0 && string.CompareOrdinal(_text, i, _end, 0, _end.Length) == 0
                    && char.IsWhiteSpace(_text[i - 1])
                    && (i + _end.Length == _text.Length || !char.IsLetterOrDigit(_text[i + _end.Length])))
                {
                    _raw = _text.Substring(pos, i - pos);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Index of the ")" that closes the string opened at _open, minding nested and escaped
        /// parentheses.
        /// </summary>
        private static int SkipString(string _text, int _open)
        {
            int depth = 0;
            for (int i = _open; i < _text.Length; i++)
            {
                if (_text[i] == '\\')
                    i++;
                else if (_text[i] == '(')
                    depth++;
                else if (_text[i] == ')' && --depth == 0)
                    return i;
            }
            return _text.Length - 1;
        }

        /// <summary>
        /// The strings, names and words of a value, without array brackets.
        /// </summary>
        private static List<string> ReadTokens(string _raw)
        {
            List<string> tokens = new List<string>();
            StringBuilder word = new StringBuilder();
            Action flush = () => { if (word.Length > 0) tokens.Add(word.ToString()); word.Clear(); };
            for (int i = 0; i < _raw.Length; i++)
            {
                char c = _raw[i];
                if (c == '(')
                {
                    flush();
                    int close = SkipString(_raw, i);
                    tokens.Add(_raw.Substring(i + 1, Math.Max(0, close - i - 1)).FormatBrakets());
                    i = close;
                }
                else if (char.IsWhiteSpace(c) || c == '[' || c == ']' || c == '/')
                    flush();
                else
                    word.Append(c);
            }
            flush();
            return tokens;
        }
        #endregion

        #region Licence record
        /// <summary>
        /// The licence record as plain text; written by this program, which is a server, so its
        /// flag is even, stamped with the time of the check.
        /// </summary>
        public static string dngL(int _valid, int _dongle, DateTime _until, DateTime _creation, string _message, int _installationType)
        {
            return string.Join("|", 2, _valid, _dongle, _until.ToString("o"), _creation.ToString("o"), DateTime.Now.ToString("o"), _installationType, _message);
        }

        /// <summary>
        /// Reads back what the writer above gives: flag|valid|dongle|until|creation|check|installation|message.
        /// </summary>
        public static void dngL(string _record, ref int _serverFlag, ref int _valid, ref int _dongle, ref DateTime _until, ref DateTime _creation, ref DateTime _checkDate, ref string _message, ref int _installationType)
        {
            string[] parts = _record.Split(new[] { '|' }, 8);
            if (parts.Length < 8)
                return;
            _serverFlag = parts[0].ToInt();
            _valid = parts[1].ToInt();
            _dongle = parts[2].ToInt();
            _until = DateTime.Parse(parts[3], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            _creation = DateTime.Parse(parts[4], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            _checkDate = DateTime.Parse(parts[5], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            _installationType = parts[6].ToInt();
            _message = parts[7];
        }
        #endregion
    }
}

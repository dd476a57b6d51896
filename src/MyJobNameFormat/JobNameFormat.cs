using DraviTix.Classes.Config;
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace MyJobNameFormat
{
    /// <summary>
    /// Reads job name, sheet number, side and separation from a file name by a name scheme.
    /// </summary>
    public static class JobNameFormat
    {
        /// <summary>
        /// The separation is the text after the colour marker, or else a colour alias ending the
        /// name after a separator; the rest is matched against the format's %JOBNAME%,
        /// %SHEETNUMBER% (digits after the sheet marker), %SIDE% (front or back definition) and
        /// %IGNORE%. %EVEN%/%UNEVEN% as a side definition take the side from the sheet number.
        /// A name that does not fit gives the whole rest as job name, sheet "1" and side "Front";
        /// the answer tells whether it fit.
        /// </summary>
        public static bool GetJobNameSheetSide(string fileName, string nameFormat, string frontDef, string backDef, string sheetMarker, string colorMarker,
            out string jobName, out string sheetNumber, out string side, out string separation)
        {
            string name = fileName;
            separation = "";
            int marker = string.IsNullOrEmpty(colorMarker) ? -1 : name.LastIndexOf(colorMarker, StringComparison.Ordinal);
            if (marker >= 0)
            {
                separation = name.Substring(marker + colorMarker.Length);
                name = name.Substring(0, marker);
            }
            else
            {
                string alias = ConfigBase.colorMap.IsColorNameOnLastPosition(name);
                int start = name.Length - alias.Length;
                if (alias != "" && start > 0 && "_-. ".IndexOf(name[start - 1]) >= 0)
                {
                    separation = name.Substring(start);
                    name = name.Substring(0, start - 1);
                }
            }

            jobName = name;
            sheetNumber = "1";
            side = "Front";
            Match match = Regex.Match(name, BuildPattern(nameFormat ?? "", frontDef ?? "", backDef ?? "", sheetMarker ?? ""), RegexOptions.IgnoreCase);
            if (!match.Success)
                return false;

            if (match.Groups["job"].Success)
                jobName = match.Groups["job"].Value;
            if (match.Groups["sheet"].Success)
                sheetNumber = match.Groups["sheet"].Value;
            if (match.Groups["side"].Success)
                side = string.Equals(match.Groups["side"].Value, backDef, StringComparison.OrdinalIgnoreCase) ? "Back" : "Front";
            bool even = int.TryParse(sheetNumber, out int sheet) && sheet % 2 == 0;
            if (IsParity(frontDef))
                side = (string.Equals(frontDef, "%EVEN%", StringComparison.OrdinalIgnoreCase) == even) ? "Front" : "Back";
            else if (IsParity(backDef))
                side = (string.Equals(backDef, "%EVEN%", StringComparison.OrdinalIgnoreCase) == even) ? "Back" : "Front";
            return true;
        }

        private static bool IsParity(string _def)
        {
            return string.Equals(_def, "%EVEN%", StringComparison.OrdinalIgnoreCase) || string.Equals(_def, "%UNEVEN%", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A regular expression of the whole name from the format, with the literal text between
        /// the markers.
        /// </summary>
        private static string BuildPattern(string _format, string _frontDef, string _backDef, string _sheetMarker)
        {
            StringBuilder pattern = new StringBuilder("^");
            bool job = false;
            foreach (string part in Regex.Split(_format, "(%JOBNAME%|%SHEETNUMBER%|%SIDE%|%IGNORE%)", RegexOptions.IgnoreCase))
            {
                switch (part.ToUpper())
                {
                    case "%JOBNAME%":
                        pattern.Append(job ? "(.+?)" : "(?<job>.+?)");
                        job = true;
                        break;
                    case "%SHEETNUMBER%":
                        pattern.Append(Regex.Escape(_sheetMarker) + "(?<sheet>\\d+)");
                        break;
                    case "%SIDE%":
                        pattern.Append(IsParity(_frontDef) ? "(.*?)" : $"(?<side>{Regex.Escape(_frontDef)}|{Regex.Escape(_backDef)})");
                        break;
                    case "%IGNORE%":
                        pattern.Append("(.+?)");
                        break;
                    default:
                        pattern.Append(Regex.Escape(part));
                        break;
                }
            }
            return pattern.Append("$").ToString();
        }
    }
}

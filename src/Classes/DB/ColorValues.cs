using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace DraviTix.Classes.DB
{
    /// <summary>
    /// RGB values of inks: the process inks have their own, other inks are looked up in the
    /// document "colors" of the clients' databases ({ "colors": [ { "name", "rgb": [r, g, b] } ] }),
    /// and an ink no client knows gets a neutral grey.
    /// </summary>
    internal class ColorValues
    {
        private const string NameDB = "inkzone_sliced_jobs";
        private const string NameDocument_Colors = "colors";
        private const int TimeoutMs = 1500;

        private static readonly Dictionary<string, string[]> processColors = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "Cyan", new[] { "0", "255", "255" } },
            { "Magenta", new[] { "255", "0", "255" } },
            { "Yellow", new[] { "255", "255", "0" } },
            { "Black", new[] { "0", "0", "0" } }
        };
        private static readonly string[] neutral = { "128", "128", "128" };

        /// <summary>
        /// R, G and B of the ink.
        /// </summary>
        public string[] RGBColor { get; private set; }

        /// <summary>
        /// One entry per name, in order: name, R, G, B.
        /// </summary>
        public List<string[]> RGBColors { get; private set; }

        private List<JToken> clientColors;

        public ColorValues(string _name, List<string> _clientIPs, string _port)
        {
            RGBColor = GetRGB(_name, _clientIPs, _port);
        }

        public ColorValues(string[] _names, List<string> _clientIPs, string _port)
        {
            RGBColors = _names.Select(n => new[] { n }.Concat(GetRGB(n, _clientIPs, _port)).ToArray()).ToList();
        }

        private string[] GetRGB(string _name, List<string> _clientIPs, string _port)
        {
            string colorName = Config.ConfigBase.colorMap?.GetColorName(_name) ?? _name;
            if (processColors.ContainsKey(colorName))
                return processColors[colorName];

            // The clients' colours are read once per instance.
            if (clientColors == null)
                clientColors = _clientIPs.Distinct().SelectMany(ip => ReadClientColors(ip, _port)).ToList();
            JToken known = clientColors.FirstOrDefault(c => string.Equals((string)c["name"], _name, StringComparison.OrdinalIgnoreCase));
            if (known?["rgb"] is JArray rgb && rgb.Count >= 3)
                return rgb.Take(3).Select(v => v.ToObject<double>().ToInt().ToString()).ToArray();
            return neutral;
        }

        /// <summary>
        /// The colours a client's database knows; none when it cannot be reached in a short time.
        /// </summary>
        private static IEnumerable<JToken> ReadClientColors(string _ip, string _port)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create($"http://{_ip}:{_port}/{NameDB}/{NameDocument_Colors}");
                request.Proxy = null;
                request.Timeout = TimeoutMs;
                request.ReadWriteTimeout = TimeoutMs;
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    return (JObject.Parse(reader.ReadToEnd())["colors"] as JArray) ?? new JArray();
                }
            }
            catch (Exception)
            {
                return new JArray();
            }
        }
    }
}

/*
 * Holds one client's name, press name, plate width and IP address.
 */
namespace DraviTix.Models
{
    public class Client
    {
        public string name { get; set; } = "default";
        public string press_name { get; set; } = "default";
        public int plate_width { get; set; } = -1;
        public string ip { get; set; } = DraviTix.Classes.Tools.GetLocalIP();
        public bool use_press_name { get; set; }

        /// <summary>
        /// True for loopback or this machine's address; since ip defaults to the machine's address,
        /// a new Client counts as local.
        /// </summary>
        public bool IsLocalIP()
        {
            return ip == "127.0.0.1" || ip == DraviTix.Classes.Tools.GetLocalIP();
        }
    }
}

namespace DraviTix.Classes
{
    class Constants
    {
        public string GENERAL = "GENERAL";
        public string PATHINPUTJOB = "PathInput";
        public string PATHGOSTSCRIPT = "PathGS";
        public string IPADDRESS = "IPAddress";
        public string PORT = "Port";
        public string WIDTH = "Width";
        public string HEIGHT = "Height";
        public string OFFSETBOTTOM = "OffsetBottom";
        public string ROTATION = "Rotation";
        public string MIRROR = "Mirror";
        public string NEGATIVE = "Negative";
        public string STRIPSIZE = "StripSize";
        public string GROUPSIZE = "GroupSize";
        public string LOGACTIVE = "LogActive";
        public string LOCALIP = "LocalIP";

        public string strPathFile_InputJob = "";
        public string strPathFileGhostScript = "";
        public string strIPAddress = "127.0.0.1";
        public string strPort = "5984";
        public double dStripSize = 5; //Default
        public double dWidth;
        public double dHeight;
        public double dOffsetBottom;
        public int iRotation;
        public bool bNegative;
        public bool bMirror;

        public bool bLogActive;
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Net.NetworkInformation;

namespace DraviTix.Classes
{
    internal class IPRecognition
    {
        private struct UdpState
        {
            public UdpClient u;
            public IPEndPoint e;
        }

        static readonly int localPort = 60020;
        static string strBroadcastingAdr = "255.255.255.255"; 

        public delegate void callbackReplaceIP(string _oldIP, string _newIP);
        public delegate void callbackReplacePress(string _clientIP, string _pressName);

        static callbackReplaceIP cbReplaceIP = null;
        static callbackReplacePress cbReplacePress = null;

        static bool messageSent = false;
        static bool messageReceived = false;

        public static void StartIPRecognition(callbackReplaceIP _cbReplaceIP, callbackReplacePress _cbReplacePress)
        {
            string hostIPLocal = Tools.GetLocalIPv4(NetworkInterfaceType.Ethernet);
            if (hostIPLocal == "")
                hostIPLocal = Tools.GetLocalIPv4(NetworkInterfaceType.Wireless80211);
            string[] broadcastIP = hostIPLocal.Split('.');

            if (broadcastIP.Length == 4)
            {
                broadcastIP[3] = "255";
                strBroadcastingAdr = string.Join(".", broadcastIP);
            }
            LogFiles.SaveLogFile("StartIPRecognition " + strBroadcastingAdr, LogFiles.LOG_INFO);
            Thread BroadCasting_thread = new Thread(BroadCastingSend_asyc);
            BroadCasting_thread.Start(hostIPLocal);

            cbReplaceIP = _cbReplaceIP;
            cbReplacePress = _cbReplacePress;

            Thread BroadCastingReceive_thread = new Thread(BroadCastingReceive_asyc);
            BroadCastingReceive_thread.Start();
        }

        void BroadCastingSend() 
        {
        }

        void BroadCastingReceive() 
        {
        }

        static void SendCallback(IAsyncResult ar)
        {
            UdpClient u = (UdpClient)ar.AsyncState;
            u.EndSend(ar);
            messageSent = true;
        }

        private static void SendMessage(string message)
        {
            UdpClient u = new UdpClient() { EnableBroadcast = true };
            byte[] sendBytes = System.Text.Encoding.ASCII.GetBytes(message.
              Replace("#time#", DateTime.Now.ToString("s")));
            u.BeginSend(sendBytes, sendBytes.Length, strBroadcastingAdr, localPort,
                        new AsyncCallback(SendCallback), u);

            while (!messageSent)
                Thread.Sleep(100);
        }

        static void BroadCastingSend_asyc(object _ip)
        {
            string hostIPLocal = _ip.ToString();
            string message = string.Format("DraviTix-{0}", hostIPLocal);
            while (true)
            {
                SendMessage(message);
                Thread.Sleep(5000);
            }
        }

        static void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                UdpClient u = ((UdpState)(ar.AsyncState)).u;
                IPEndPoint e = ((UdpState)(ar.AsyncState)).e;

                byte[] receiveBytes = u.EndReceive(ar, ref e);
                string receiveMessage = System.Text.Encoding.ASCII.GetString(receiveBytes);

                string brClient = "IZPlotClient-";
                if(receiveMessage.StartsWith(brClient))
                {
                    receiveMessage = receiveMessage.Remove(0, brClient.Length);
                    if (IPAddress.TryParse(receiveMessage, out IPAddress ip))
                    {
                        cbReplaceIP.Invoke(receiveMessage, e.Address.ToString());
                    }
                }

                brClient = "IZPlotClientPress-";
                if (receiveMessage.StartsWith(brClient))
                {
                    receiveMessage = receiveMessage.Remove(0, brClient.Length);
                    cbReplacePress.Invoke(e.Address.ToString(), receiveMessage);
                }
            }
            catch (Exception error)
            {
                LogFiles.SaveLogFile("iprecg: " + error.Message, LogFiles.LOG_INFO);
            }
            messageReceived = true;
        }

        static void ReceiveMessages(UdpClient u, IPEndPoint e)
        {
            // Used by UdpClient.
            UdpState s = new UdpState
            {
                e = e,
                u = u
            };
            u.BeginReceive(new AsyncCallback(ReceiveCallback), s);

            while (!messageReceived)
                Thread.Sleep(100);
        }

        static void BroadCastingReceive_asyc()
        {
            IPEndPoint e = new IPEndPoint(IPAddress.Any, localPort);
            UdpClient u = new UdpClient(e);

            while (true)
            {
                ReceiveMessages(u, e);
                Thread.Sleep(2000);
            }
        }
    }
}

using DraviTix.Classes;
using DraviTix.Classes.Config;
using MyDataBase;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace DraviTix.Tests
{
    public class DiscoveryTests
    {
        private static JToken StoredClient()
        {
            using (var couch = new CouchDB("127.0.0.1", "5984", TestSetup.NameDB))
                return JObject.Parse(couch.Get_Couch_content("configs"))["configs"][0]["clients"][0];
        }

        [Fact]
        public void AClientsDatagramOnLoopbackReplacesItsOldAddress()
        {
            TestSetup.ResetDatabase();
            var db = new ConfigDB();
            db.AddItem("Press");
            db.ToList()[0].clients[0].ip = "10.1.1.7";
            db.SaveConfigs();

            // As the start joins it: each datagram works on the stored configurations.
            IPRecognition.StartIPRecognition((oldIP, newIP) => new ConfigDB().ReplaceIP(oldIP, newIP), (clientIP, press) => new ConfigDB().ReplacePress(clientIP, press));
            using (var client = new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.0.2"), 0)))
            {
                byte[] datagram = Encoding.ASCII.GetBytes("IZPlotClient-10.1.1.7");
                for (int i = 0; i < 40 && (string)StoredClient()["ip"] != "127.0.0.2"; i++)
                {
                    client.Send(datagram, datagram.Length, "127.0.0.1", 60020);
                    Thread.Sleep(500);
                }
            }
            Assert.Equal("127.0.0.2", (string)StoredClient()["ip"]);
            Assert.Equal("127.0.0.2", ConfigBase.GetConfig("Press").clients[0].ip);
        }

        [Fact]
        public void APressNameReachesRemoteClientsButNotLocalOnes()
        {
            TestSetup.ResetDatabase();
            ConfigBase.LocalPressName = "Local press";
            var db = new ConfigDB();
            db.AddItem("Press");
            db.ToList()[0].clients.Add(new Models.Client { ip = "127.0.0.2" });

            db.ReplacePress("127.0.0.1", "Sent to the local client");
            db.ReplacePress("127.0.0.2", "Speedmaster");

            Assert.Equal(new[] { "Local press", "Speedmaster" }, db.ToList()[0].clients.ConvertAll(c => c.press_name));
        }

        [Fact]
        public void ThePressConnectionFileNamesTheLocalPress()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "DI", "InkzonePerfect8");
            string file = Path.Combine(folder, "pressconnection.xml");
            Directory.CreateDirectory(folder);
            string kept = File.Exists(file) ? File.ReadAllText(file) : null;
            try
            {
                File.WriteAllText(file, "<PressConnection><PressName> Heidelberg 1 </PressName></PressConnection>");
                ConfigFile.ReadPressConnectionFile();
                Assert.Equal("Heidelberg 1", ConfigBase.LocalPressName);
            }
            finally
            {
                if (kept == null)
                    File.Delete(file);
                else
                    File.WriteAllText(file, kept);
            }
        }
    }
}

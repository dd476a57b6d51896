using DraviTix.Classes;
using DraviTix.Classes.Config;
using MyDataBase;
using System;
using Xunit;

namespace DraviTix.Tests
{
    public class LicenceTests
    {
        /// <summary>
        /// Stores a licence record as a press client or server would leave it for this program.
        /// </summary>
        private static void StoreRecord(int _serverFlag, DateTime _checkDate)
        {
            string record = string.Join("|", _serverFlag, 9, 1234, DateTime.MaxValue.ToString("o"), DateTime.Now.AddYears(-1).ToString("o"), _checkDate.ToString("o"), 2, "Permanent license");
            using (var couch = new CouchDB("127.0.0.1", "5984", TestSetup.NameDB))
                couch.PUT_Couch($"{{ \"_id\": \"plotdngc\", \"value\": \"{record}\" }}", "_local/plotdngc");
        }

        [Fact]
        public void WithoutADongleTheCheckFindsNoLicence()
        {
            TestSetup.ResetDatabase();
            var answer = License.License.GetStatus(false);
            Assert.Equal(new[] { "0", "", "", "false", "2" }, answer);
            Assert.Equal(0, ConfigBase.ValidDongle);
            Assert.Equal(0, ConfigBase.DongleNumber);
        }

        [Theory]
        [InlineData(2, 0, true)]     // made by a server: even flag
        [InlineData(1, -2, false)]   // made by a client, but two days old
        public void ARecordMadeByAServerOrOlderThanADayIsRefused(int _flag, int _ageDays, bool _server)
        {
            TestSetup.ResetDatabase();
            StoreRecord(_flag, DateTime.Now.AddDays(_ageDays));
            bool server = !_server;
            int valid = 0, dongle = 0, installation = 0;
            DateTime until = DateTime.MinValue, creation = DateTime.MinValue;
            string message = "";
            License.License.ReadCouch("plotdngc", ref server, ref valid, ref dongle, ref until, ref creation, ref message, ref installation);
            Assert.Equal(_server, server);

            License.License.GetStatus(false);
            Assert.Equal(new object[] { 0, 0, DateTime.MinValue }, new object[] { ConfigBase.ValidDongle, ConfigBase.DongleNumber, ConfigBase.DongleCreation });
        }

        [Fact]
        public void TheLicenceRecordReadsBackAsWritten()
        {
            DateTime until = new DateTime(2030, 5, 6), creation = new DateTime(2024, 1, 2, 3, 4, 5);
            string record = Tools.dngL(8, 4321, until, creation, "until 06.05.2030 | ok", 2);
            int flag = 0, valid = 0, dongle = 0, installation = 0;
            DateTime readUntil = DateTime.MinValue, readCreation = DateTime.MinValue, check = DateTime.MinValue;
            string message = "";
            Tools.dngL(record, ref flag, ref valid, ref dongle, ref readUntil, ref readCreation, ref check, ref message, ref installation);
            Assert.Equal(new object[] { 8, 4321, until, creation, "until 06.05.2030 | ok", 2 }, new object[] { valid, dongle, readUntil, readCreation, message, installation });
            // This program is a server: its records carry an even flag and the time of the check.
            Assert.Equal(0, flag % 2);
            Assert.InRange(check, DateTime.Now.AddMinutes(-1), DateTime.Now);
        }
    }
}

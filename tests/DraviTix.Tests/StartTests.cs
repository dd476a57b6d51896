using DraviTix.Classes.Config;
using MyDataBase;
using Newtonsoft.Json.Linq;
using System.Linq;
using Xunit;

namespace DraviTix.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheStartLoadsStoredConfigurationsSchemesAndSettingsIntoConfigBase()
        {
            TestSetup.ResetDatabase();
            string temps = TestSetup.NewFolder();
            using (var couch = new CouchDB("127.0.0.1", "5984", TestSetup.NameDB))
            {
                couch.PUT_Couch("{ \"last_index\": 1, \"active_logs\": true, \"max_log_jobs\": 30, \"path_temps\": " + new JValue(temps).ToString(Newtonsoft.Json.Formatting.None) +
                    ", \"configs\": [ { \"id\": \"Plates\", \"input_format\": \"PPF\", \"clients\": [] } ]," +
                    " \"transparent_colors\": [ { \"type\": 2, \"text\": \"Lack\", \"value\": \"1\" } ] }", "configs");
                couch.PUT_Couch("{ \"last_index\": 0, \"schemes\": [ { \"id\": \"Sheets\", \"name_format\": \"%JOBNAME%_%SHEETNUMBER%\" } ]," +
                    " \"color_map\": { \"black\": [ \"schwarz\" ], \"cyan\": [ \"c\" ], \"magenta\": [ \"m\" ], \"yellow\": [ \"gelb\" ] } }", "schemes");
            }

            Program.LoadSettings();

            Assert.Equal("Plates", ConfigBase.GetConfig("Plates").id);
            Assert.Single(ConfigBase.GetConfig("Plates").clients);
            Assert.Equal("%JOBNAME%_%SHEETNUMBER%", ConfigBase.GetScheme("Sheets").name_format);
            Assert.Equal("Black", ConfigBase.colorMap.GetColorName("Schwarz"));
            Assert.Equal("Lack", ConfigBase.TransparentColors.Single().text);
            Assert.Equal(new object[] { temps, 30, true }, new object[] { ConfigBase.PathTemp, ConfigBase.MaxLogJobs, ConfigBase.LogActive });
            ConfigBase.LogActive = false;
        }

        [Fact]
        public void TheDatabaseClientAnswersEmptyForMissingDocumentsStaleRevisionsAndUnstoredUpdates()
        {
            TestSetup.ResetDatabase();
            using (var couch = new CouchDB("127.0.0.1", "5984", TestSetup.NameDB))
            {
                Assert.Equal("", couch.Get_Couch_content("missing"));
                Assert.Equal("", couch.UPDATE_Couch("{}", "missing"));

                string first = couch.PUT_Couch("{ \"a\": 1 }", "doc");
                string second = couch.UPDATE_Couch("{ \"a\": 2 }", "doc", first);
                Assert.NotEqual("", second);
                Assert.Equal("", couch.PUT_Couch("{ \"a\": 3 }", "doc", first));
                Assert.Equal(2, (int)JObject.Parse(couch.Get_Couch_content("doc"))["a"]);

                Assert.Equal("", couch.POST_Couch_UpdatesDoc("Log_missing", "load_update_log", "{ \"status\": \"EndServer\" }"));
                Assert.Equal("", couch.Get_Couch_content("Log_missing"));
            }
        }
    }
}

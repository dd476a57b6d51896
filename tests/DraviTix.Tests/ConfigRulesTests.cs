using DraviTix.Classes.Config;
using System.Linq;
using Xunit;

namespace DraviTix.Tests
{
    public class ConfigRulesTests
    {
        [Fact]
        public void ConfigurationsTakeIdsFromTheCounterCopyIndependentlyAndAreRemovedByIndexOrName()
        {
            TestSetup.ResetDatabase();
            var db = new ConfigDB();
            db.AddItem();
            db.AddItem("Named");
            db.AddItem();
            Assert.Equal(new[] { "Config_0", "Named", "Config_2" }, db.ToList().Select(c => c.id));

            int copy = db.CopyItem(1, "Copy");
            db.ToList()[copy].rotation = 90;
            db.ToList()[copy].clients[0].ip = "10.0.0.9";
            Assert.Equal(0, db.ToList()[1].rotation);
            Assert.NotEqual("10.0.0.9", db.ToList()[1].clients[0].ip);

            db.RemoveItem(0);
            db.RemoveItem("Copy");
            Assert.Equal(new[] { "Named", "Config_2" }, db.ToList().Select(c => c.id));

            // The saved list is the one the workers read; a disposed ConfigDB leaves it to them.
            db.SaveConfigs();
            db.Dispose();
            Assert.Equal(new[] { "Named", "Config_2" }, ConfigBase.Configs.Select(c => c.id));
        }

        [Fact]
        public void SchemesKeepTheBuiltInDefaultTakeIdsFromTheCounterAndCopyIndependently()
        {
            TestSetup.ResetDatabase();
            var db = new JobNameSchemeDB();
            Assert.Equal("%JOBNAME%", db.ElementAt(0).name_format);

            db.AddItem();
            int copy = db.CopyItem(1, "Copy");
            db.ElementAt(copy).name_format = "%JOBNAME%_%SHEETNUMBER%";
            Assert.Equal(new[] { "Default", "Scheme_0", "Copy" }, db.ToList().Select(s => s.id));
            Assert.Equal("", db.ElementAt(1).name_format);

            db.RemoveItem(0);
            db.RemoveItem(1);
            db.SaveSchemes();
            Assert.Equal(new[] { "Default", "Copy" }, new JobNameSchemeDB().ToList().Select(s => s.id));
        }
    }
}

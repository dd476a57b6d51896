using DraviTix.Classes.Config;
using MyDataBase;
using Xunit;

namespace DraviTix.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void MissingDocumentReadsEmpty()
        {
            TestSetup.ResetDatabase();
            using (var couch = new CouchDB("127.0.0.1", "5984", TestSetup.NameDB))
            {
                Assert.Equal("", couch.Get_Couch_content("nothing"));
            }
        }
    }
}

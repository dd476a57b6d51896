/*
 * Holds the contact and license fields of a license record. The constructor blanks every contact
 * field and sets software to the running application's product version. GenerateLic fills license,
 * and installation is read-only and is computed from ConfigBase.DongleCreation each time it is
 * read.
 */
namespace DraviTix.Models
{
    class LicenseGS
    {
        public LicenseGS()
        {
            company = "";
            contact = "";
            address = "";
            city = "";
            state_province = "";
            zip = "";
            country = "";
            telephone = "";
            email = "";
            software = System.Windows.Forms.Application.ProductVersion;
            license = "";
            activation = "";
        }

        public void GenerateLic()
        {
            var lg = new LicenseGenerator.Classes.Lic();
            // Overwrites any existing license string with the result of LicenseGenerator's
            // Lic.Generate("v").
            license = lg.Generate("v");
        }

        public string company { get; set; }
        public string contact { get; set; }
        public string address { get; set; }
        public string city { get; set; }
        public string state_province { get; set; }
        public string zip { get; set; }
        public string country { get; set; }
        public string telephone { get; set; }
        public string email { get; set; }
        public string installation
        {
            get
            {
                // This property has no setter, so it always reflects the current DongleCreation,
                // formatted with the "d" specifier.
                return DraviTix.Classes.Config.ConfigBase.DongleCreation.ToString("d");
            }
        }
        public string software { get; set; }
        public string license { get; set; }
        public string activation { get; set; }
    }
}

// Stand-in for the maker's licence generator, which is not available here.
// It generates no licence: every request gives an empty text.
namespace LicenseGenerator.Classes
{
    public class Lic
    {
        public string Generate(string version)
        {
            return "";
        }
    }
}

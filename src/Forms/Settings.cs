using System.Windows.Forms;
namespace DraviTix.Forms
{
    public partial class Settings : Form { }
}

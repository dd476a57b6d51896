using DraviTix.Classes.Config;
using DraviTix.Classes.Main;
using DraviTix.Models;

namespace DraviTix.Classes
{
    /// <summary>
    /// Activity
    /// </summary>
    internal class MainActivity
    {
        public MainActivity() { }
        public void Start()
        {
            FilesThreadsManagement filesthreadsmanagement = new FilesThreadsManagement();
            
        }
    }
}

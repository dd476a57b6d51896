using System.Diagnostics;
using System.Linq;

namespace DraviTix.Classes
{
    class ProcessLimit
    {

        public bool ExceedLimit { get; private set; }

        /// <summary>
        /// processName is not used; the count always uses the current process's own name, and the
        /// running instance itself is included in the count.
        /// </summary>
        public ProcessLimit(string processName, int processesNumberAccepted)
        {
            ExceedLimit = false;
            var processes = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
            if (processes.Count() > processesNumberAccepted)
            {
                ExceedLimit = true;
            }
        }
    }
}

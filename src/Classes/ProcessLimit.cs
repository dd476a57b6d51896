/*
 * Decides at construction whether too many copies of this program are running. ExceedLimit is set
 * when the count, which includes the current process, is above the accepted number. The count
 * takes processes with the current process name and, on Linux, also Mono processes whose command
 * line names the entry assembly.
 */
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Linq;

namespace DraviTix.Classes
{
    class ProcessLimit
    {

        public bool ExceedLimit { get; private set; }

        public ProcessLimit(string processName, int processesNumberAccepted)
        {
            ExceedLimit = false;
            var processes = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
            int count = processes.Count();
            // Mono names other instances after its runtime ("mono-sgen"); on Linux their command
            // line names this program.
            if (File.Exists("/proc/self/cmdline"))
                count += Process.GetProcesses().Count(p => p.ProcessName.StartsWith("mono") && RunsThisProgram(p.Id));
            if (count > processesNumberAccepted)
            {
                ExceedLimit = true;
            }
        }

        private static bool RunsThisProgram(int _pid)
        {
            try
            {
                string program = Path.GetFileName(Assembly.GetEntryAssembly().Location);
                // cmdline separates arguments with NUL bytes; the process counts if any argument's
                // file name matches the entry assembly's.
                return File.ReadAllText($"/proc/{_pid}/cmdline").Split('\0').Any(arg => Path.GetFileName(arg) == program);
            }
            catch
            {
                // A process that has exited or cannot be read is not counted.
                return false;
            }
        }
    }
}

using DraviTix.Classes.Config;
using DraviTix.Models;
using System;
using System.Collections.Generic;
using System.Threading;

namespace DraviTix.Classes.Main
{
    class FilesThreadsManagement
    {
        /// <summary>
        /// prevConfigDB and rfc are parallel lists: entry i of each belongs to the same config, so
        /// every add or remove must touch both at the same index.
        /// </summary>
        List<DraviTix.Models.Config> prevConfigDB = new List<DraviTix.Models.Config>();
        List<RunFiles4Config> rfc = new List<RunFiles4Config>();
        public FilesThreadsManagement()
        {
            Thread t = new Thread(Start);
            t.Start();
        }
        void Start()
        {
            // The first poll runs 10 seconds after construction. Later polls run every 2 seconds.
            Thread.Sleep(10000);
            List<DraviTix.Models.Config> configDB;
            while (true)
            {
                try
                {
                    configDB = GetConfigsDB();

                    //stop removed
                    for (int i = 0; i < prevConfigDB.Count; i++)
                    {
                        int t = configDB.FindIndex(x => x.id == prevConfigDB[i].id);
                        if (t < 0)
                        {
                            prevConfigDB.RemoveAt(i);
                            rfc[i].Stop();
                            rfc.RemoveAt(i);
                            // Step back so the entry that shifted into slot i is not skipped.
                            i--;
                        }
                    }

                    //start new || stop disabled
                    for (int i = 0; i < configDB.Count; i++)
                    {
                        int t = prevConfigDB.FindIndex(x => x.id == configDB[i].id);
                        if (t >= 0)
                        {
                            if (!configDB[i].enabled)
                            {
                                prevConfigDB.RemoveAt(t);
                                rfc[t].Stop();
                                rfc.RemoveAt(t);
                            }
                            // An already tracked config that is still enabled keeps its running
                            // worker.
                            continue;
                        }
                        if (configDB[i].enabled)
                        {
                            // rfc.Count is the slot the new worker is about to take. It is handed
                            // to the worker, but entries before it may be removed later, so the end
                            // event finds the worker's slot by the worker itself.
                            rfc.Add(StartThread(configDB[i].id, rfc.Count));
                            prevConfigDB.Add(configDB[i]);
                        }
                    }
                }
                catch
                {
                }

                // An exception anywhere in a pass is swallowed, and the next pass retries after
                // the sleep.
                Thread.Sleep(2000);
            }
        }
        RunFiles4Config StartThread(string _configName, int index)
        {
            LogFiles.SaveLogFile("start config: " + _configName, LogFiles.LOG_INFO);
            RunFiles4Config rfc = new RunFiles4Config(_configName);
            rfc.EventEndThread += RunFile4Config_ends;
            rfc.StartSearchingFiles(index);
            return rfc;
        }
        /// <summary>
        /// The index the worker was given when it started may be stale, so its slot is looked up;
        /// a worker already removed has none.
        /// </summary>
        void RunFile4Config_ends(object sender, int index)
        {
            index = rfc.IndexOf((RunFiles4Config)sender);
            if (index < 0)
                return;
            prevConfigDB.RemoveAt(index);
            rfc[index].Stop();
            rfc.RemoveAt(index);
        }
        List<DraviTix.Models.Config> GetConfigsDB()
        {
            return ConfigBase.Configs;
        }
    }
}

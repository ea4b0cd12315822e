// Stand-in for the transfer program that sends preset keys to the scales over the network: it
// sends nothing, and writes what it would send, read from DigiConfig.ini beside it, to
// MTDIGITCP.log beside it.
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace MTDIGITCP
{
    class Program
    {
        static void Main(string[] args)
        {
            // Started as ..\MTDIGITCP.exe, its own path holds a backslash.
            string folder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location.Replace('\\', Path.DirectorySeparatorChar));
            List<string> log = new List<string>();
            foreach (string line in File.ReadAllLines(Path.Combine(folder, "DigiConfig.ini")))
            {
                if (line.StartsWith("UpdateType=") || line.StartsWith("ScaleID=") || line.StartsWith("PresetKeyFileName="))
                {
                    log.Add(line);
                }
            }
            File.WriteAllLines(Path.Combine(folder, "MTDIGITCP.log"), log.ToArray());
        }
    }
}

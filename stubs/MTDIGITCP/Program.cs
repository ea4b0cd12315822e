// Stand-in for the transfer program that sends preset keys to the scales over the network: it
// sends nothing, and writes what it would send, read from DigiConfig.ini beside it, to
// MTDIGITCP.log beside it.
using System;
using System.IO;
using BrasaLor;

namespace MTDIGITCP
{
    class Program
    {
        static void Main(string[] args)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string configFile = Path.Combine(folder, "DigiConfig.ini");
            File.WriteAllLines(Path.Combine(folder, "MTDIGITCP.log"), new string[] {
                "UpdateType=" + Utility.ReadIniData("ScaleInfo", "UpdateType", "", configFile),
                "ScaleID=" + Utility.ReadIniData("ScaleInfo", "ScaleID", "", configFile),
                "PresetKeyFileName=" + Utility.ReadIniData("PresetKey", "PresetKeyFileName", "", configFile) });
        }
    }
}

/*
 * Writes the settings file read by an external scale-download tool and then launches that tool.
 * UpdateDigiConfig uses the inherited SendScaleQueue, ScaleAddressFileName and
 * PresetKeySaveFileName values and keeps only the scales whose ScaleType starts with "digi". Run
 * always writes the config first, so the tool sees the current scale list and preset-key file
 * name. RecordLogParse is set to 0 before launch and to 1 only after Process.Start returns.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Data.OleDb;
using System.Diagnostics;
using BrasaLor;
using DorroVan.Entity;

namespace DorroVan.AddtionalFeature
{
    /// <summary>
    /// Feature_C4的下载需求
    /// </summary> 
    public class Feature_C4_TaiWan : Feature_Base
    {
        private string szDigiConfigFileName = @"..\DigiConfig.ini";
        private void UpdateDigiConfig()
        {
            // The queue is '*'-separated, so "1*2*" yields "1", "2" and "", and the empty entry is
            // skipped by the check below.
            string[] ScaleIDArray = SendScaleQueue.Split('*');
            StringBuilder ScaleIDBuilder = new StringBuilder();
            foreach (string ScaleID in ScaleIDArray)
            {
                if (!string.IsNullOrEmpty(ScaleID))
                {
                    string ScaleType = Utility.ReadIniData(ScaleID, "ScaleType", string.Empty, ScaleAddressFileName);
                    if (ScaleType.StartsWith("digi",StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Each kept ID gets a trailing comma, giving "1,2," here, or an empty
                        // string when no scale matches.
                        ScaleIDBuilder.Append(ScaleID).Append(",");
                    }
                }
            }
            Utility.WriteIniData("ScaleInfo", "ScaleID", ScaleIDBuilder.ToString(), szDigiConfigFileName);
            Utility.WriteIniData("ScaleInfo", "UpdateType", "PresetKey", szDigiConfigFileName);
            Utility.WriteIniData("PresetKey", "PresetKeyFileName", PresetKeySaveFileName, szDigiConfigFileName);
            Utility.WriteIniData("LogParse", "RecordLogParse", "0", szDigiConfigFileName);
        }

        public override bool Run()
        {
            try
            {
                UpdateDigiConfig();
                string szFileName = @"..\MTDIGITCP.exe";
                if (!File.Exists(szFileName))
                {
                    // A missing executable still counts as success, and the config is left with
                    // RecordLogParse at 0.
                    return true;
                } 
                Process.Start(szFileName);
                Utility.WriteIniData("LogParse", "RecordLogParse", "1", szDigiConfigFileName);
            }
            catch
            {
                // Any exception from the INI writes or Process.Start is swallowed and reported
                // only as false.
                return false;
            }
            return true;
        }
    }
}

using System.Globalization;
using System.IO;
using System.Threading;
using BrasaLor;
using Xunit;

namespace Tests
{
    public class BrasaLorTests
    {
        [Fact]
        public void IniDataIsWrittenAndReadBack()
        {
            string ini = Path.Combine(Helpers.NewFolder(), "Config.ini");
            Utility.WriteIniData("ScaleInfo", "ScaleID", "1,", ini);
            Utility.WriteIniData("PresetKey", "PresetKeyFileName", "keys.txt", ini);
            Utility.WriteIniData("ScaleInfo", "UpdateType", "PresetKey", ini);
            Utility.WriteIniData("scaleinfo", "SCALEID", "1,3,", ini);

            Assert.Equal(new string[] { "[ScaleInfo]", "SCALEID=1,3,", "UpdateType=PresetKey", "[PresetKey]", "PresetKeyFileName=keys.txt" }, File.ReadAllLines(ini));
            Assert.Equal("1,3,", Utility.ReadIniData("SCALEINFO", "scaleid", "", ini));
            Assert.Equal("keys.txt", Utility.ReadIniData("PresetKey", "PresetKeyFileName", "", ini));
            Assert.Equal("0000", Utility.ReadIniData("PresetKey", "Password", "0000", ini));
            Assert.Equal("0000", Utility.ReadIniData("SystemSetting", "Password", "0000", ini + ".none"));
        }

        [Fact]
        public void ImportPromptsFollowTheCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
                Assert.Equal("完成。", Mul_Utitly.GetPrompt("Str_Over"));
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Assert.Equal("Done.", Mul_Utitly.GetPrompt("Str_Over"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}

using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using BrasaLor;
using DorroVan;
using DorroVan.AddtionalFeature;
using Xunit;

namespace Tests
{
    public class DorroVanTests
    {
        [Fact]
        public void PLUDroppedOnAKeysLowerHalfGoesToLayer2()
        {
            using (PresetKeyForm form = new PresetKeyForm(Path.Combine(Helpers.Root, "DorroVan/PLUList.txt")))
            {
                Assert.Equal(5, form.PLUListView.Items.Count);
                Assert.Equal(12, form.KeyList.Count);
                Key_base key = form.KeyList[0];
                Assert.True(form.Controls.Contains(key.Key));

                ListViewItem item = form.PLUListView.Items[1];
                int y = key.Key.PointToScreen(Point.Empty).Y + key.Key.Height * 3 / 4;
                key.Key_DragDrop(key.Key, new DragEventArgs(new DataObject(item), 0, 0, y, DragDropEffects.Move, DragDropEffects.Move));
                Assert.Equal(" \r \r-\r1002\rBanana", key.Key.Text);
                Assert.Equal("1002,Banana", key.get_PLU(2));
                Assert.Equal("", key.get_PLU(1));
            }
        }

        [Fact]
        public void KeyLabelFollowsLayersAndDisplayFlags()
        {
            Key_base key = new Key_base(1, null, "1");
            key.set_text("7", "Tea");
            Assert.Equal("7\rTea", key.Key.Text);
            key.PLUNo_DisPlay = false;
            Assert.Equal("Tea", key.Key.Text);
            key.PLUName_DisPlay = false;
            Assert.Equal("", key.Key.Text);
            key.PLUNo_DisPlay = true;
            Assert.Equal("7", key.Key.Text);

            key.set_layer(2);
            key.set_split("/");
            key.set_text(2, "8", "Rice");
            Assert.Equal("7\r/\r8", key.Key.Text);
            Assert.Equal("8,Rice", key.get_PLU(2));
            key.set_text(2, "", "");
            Assert.Equal("7\r/\r\r\r", key.Key.Text);
            Assert.Equal("", key.get_PLU(2));
            Assert.Equal("", key.get_PLU(3));
        }

        [Fact]
        public void KeyClickReportsTheLayerUnderTheMouseAndClearEmptiesIt()
        {
            string clicked = null;
            Key_base key = new Key_base(2, (tag, no, name) => clicked = tag + ":" + no + "," + name, "5");
            key.set_size(100, 60);
            key.set_text(1, "7", "Tea");
            key.set_text(2, "8", "Rice");
            key.Key_MouseMove(key.Key, new MouseEventArgs(MouseButtons.None, 0, 10, 31, 0));
            key.Key_Click(key.Key, EventArgs.Empty);
            Assert.Equal("5:8,Rice", clicked);
            key.Key_MouseMove(key.Key, new MouseEventArgs(MouseButtons.None, 0, 10, 30, 0));
            key.Key_Click(key.Key, EventArgs.Empty);
            Assert.Equal("5:7,Tea", clicked);

            key.Key_Clear();
            Assert.Equal("", key.get_PLU(1) + key.get_PLU(2));
            Assert.Equal(" \r \r-\r\r\r", key.Key.Text);
        }

        [Fact]
        public void PresetKeyPromptsFollowTheCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
                Assert.Equal("Очистить эту клавишу?", Mul_Prompt.Mul_Utitly.GetPrompt("Str_DeleteConf"));
                Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
                Assert.Equal("Clear this key?", Mul_Prompt.Mul_Utitly.GetPrompt("Str_DeleteConf"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void FeatureC4SendsThePresetKeysToTheDigiScales()
        {
            string current = Environment.CurrentDirectory;
            string folder = Helpers.NewFolder();
            string work = Path.Combine(folder, "work");
            Directory.CreateDirectory(work);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MTDIGITCP.exe"), Path.Combine(folder, "MTDIGITCP.exe"));
            string scales = Path.Combine(folder, "scales.ini");
            File.WriteAllLines(scales, new string[] { "[1]", "ScaleType=digi", "[2]", "ScaleType=other", "[3]", "ScaleType=DIGI" });
            Feature_Base feature = new Feature_C4_TaiWan { SendScaleQueue = "1*2*3", ScaleAddressFileName = scales, PresetKeySaveFileName = "keys.txt" };
            try
            {
                Environment.CurrentDirectory = work;
                Assert.True(feature.Run());
            }
            finally
            {
                Environment.CurrentDirectory = current;
            }
            string config = Path.Combine(folder, "DigiConfig.ini");
            Assert.Equal("1,3,", Utility.ReadIniData("ScaleInfo", "ScaleID", "", config));
            Assert.Equal("PresetKey", Utility.ReadIniData("ScaleInfo", "UpdateType", "", config));
            Assert.Equal("keys.txt", Utility.ReadIniData("PresetKey", "PresetKeyFileName", "", config));
            Assert.Equal("1", Utility.ReadIniData("LogParse", "RecordLogParse", "", config));
            string log = Path.Combine(folder, "MTDIGITCP.log");
            for (int i = 0; i < 100 && !File.Exists(log); i++)
            {
                Thread.Sleep(100);
            }
            Thread.Sleep(200);
            Assert.Equal(new string[] { "ScaleID=1,3,", "UpdateType=PresetKey", "PresetKeyFileName=keys.txt" }, File.ReadAllLines(log));

            File.Delete(Path.Combine(folder, "MTDIGITCP.exe"));
            try
            {
                Environment.CurrentDirectory = work;
                Assert.True(feature.Run());
            }
            finally
            {
                Environment.CurrentDirectory = current;
            }
            Assert.Equal("0", Utility.ReadIniData("LogParse", "RecordLogParse", "", config));
        }
    }
}

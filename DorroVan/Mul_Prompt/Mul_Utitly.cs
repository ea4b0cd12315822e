/*
 * Looks up localized prompt strings in the DorroVan.PresetKey resources, using a key built from a
 * sign plus the current thread culture, and falls back to en_US when that culture is not in the
 * supported list.
 */
using System;
using System.Text;

namespace Mul_Prompt
{
    public class Mul_Utitly
    {
        private static System.Resources.ResourceManager rm = new System.Resources.ResourceManager("DorroVan.PresetKey", System.Reflection.Assembly.GetExecutingAssembly());

        public static string GetCurrentCulture()
        {
            string SCurrent_Culture = System.Threading.Thread.CurrentThread.CurrentCulture.IetfLanguageTag.Replace('-', '_');

            try
            {
                // Enum.Parse throws for names that are not listed, such as fr_FR, and the catch
                // returns the default instead.
                return System.Enum.Parse(typeof(Support_Mul), SCurrent_Culture).ToString();
            }
            catch
            {
                return SDefault_Culture;
            }
        }


        public static string GetPrompt(string as_sign)
        {
            // Example: sign "Save" under culture zh-CN gives the key "Save_zh_CN".
            string SKey = as_sign + "_" + GetCurrentCulture();
            return rm.GetString(SKey);
        }

        private static string SDefault_Culture = "en_US";

        private enum Support_Mul
        {
            zh_CN,
            en_US,
            pl_PL,
            zh_TW,
            ru_RU,
            fa_IR,
            es_ES
        }
    }
}

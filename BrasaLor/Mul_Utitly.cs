/*
 * Looks up localized prompt strings in the BrasaLor.Mul_Prompt resources, keyed by a sign plus the
 * current thread's culture, with en_US as the fallback culture.
 */
using System;
using System.Reflection;
using System.Resources;
 

namespace BrasaLor
{
   public class Mul_Utitly
    {
       enum Support_Mul {zh_CN,en_US };

       static ResourceManager rm = new ResourceManager("BrasaLor.Mul_Prompt", System.Reflection.Assembly.GetExecutingAssembly());
       static string SDefault_Culture = "en_US";

       public static string GetCurrentCulture()
       {
           // Turns a tag such as en-US into en_US so it can match a Support_Mul member name.
           string currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture.IetfLanguageTag.Replace('-', '_');
           try
           {
               return Enum.Parse(typeof(Support_Mul), currentCulture).ToString();
           }
           catch
           {
               // Enum.Parse throws for a culture that is not supported, such as fr_FR, so that
               // culture falls back here.
               return SDefault_Culture;
           }
       }

       public static string GetPrompt(string as_sign)
       {
           // For sign Save under culture zh-CN, this builds the key Save_zh_CN.
           string key = as_sign + "_" + GetCurrentCulture();
           return rm.GetString(key);
       }
    }
}

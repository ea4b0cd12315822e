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
           // Tags like "zh-CN" become "zh_CN" so they can match the enum names; any culture not in
           // Support_Mul throws and falls back to en_US.
           string s1 = System.Threading.Thread.CurrentThread.CurrentCulture.IetfLanguageTag.Replace('-', '_');
           try
           {
               Support_Mul mul = (Support_Mul)Enum.Parse(typeof(Support_Mul), s1);
               return mul.ToString();
           }
           catch
           {
               return SDefault_Culture;
           }
       }

       public static string GetPrompt(string as_sign)
       {
           // For example "Str_Bak" becomes "Str_Bak_zh_CN"; GetString returns null when no such
           // key exists.
           string sn = as_sign + "_" + GetCurrentCulture();
           return rm.GetString(sn);
       }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BrasaLor
{
    /// <summary>
    /// INI文件读写，与Windows的INI文件规则相同：节名和键名不分大小写
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// 读取INI文件中的值；文件、节或键不存在时返回默认值
        /// </summary>
        /// <param name="Section">节名</param>
        /// <param name="Key">键名</param>
        /// <param name="NoText">默认值</param>
        /// <param name="iniFilePath">INI文件路径</param>
        public static string ReadIniData(string Section, string Key, string NoText, string iniFilePath)
        {
            if (!File.Exists(iniFilePath))
            {
                return NoText;
            }
            bool inSection = false;
            foreach (string line in File.ReadAllLines(iniFilePath, Encoding.Default))
            {
                string text = line.Trim();
                int pos = text.IndexOf('=');
                if (text.StartsWith("[") && text.EndsWith("]"))
                {
                    inSection = string.Equals(text.Substring(1, text.Length - 2).Trim(), Section, StringComparison.OrdinalIgnoreCase);
                }
                else if (inSection && pos > 0 && string.Equals(text.Substring(0, pos).Trim(), Key, StringComparison.OrdinalIgnoreCase))
                {
                    return text.Substring(pos + 1).Trim();
                }
            }
            return NoText;
        }

        /// <summary>
        /// 写入INI文件：替换已有的键，否则加在其节的末尾，否则在文件末尾加上该节；文件不存在时新建
        /// </summary>
        /// <param name="Section">节名</param>
        /// <param name="Key">键名</param>
        /// <param name="Value">值</param>
        /// <param name="iniFilePath">INI文件路径</param>
        public static bool WriteIniData(string Section, string Key, string Value, string iniFilePath)
        {
            List<string> lines = File.Exists(iniFilePath) ? new List<string>(File.ReadAllLines(iniFilePath, Encoding.Default)) : new List<string>();
            bool inSection = false;
            int sectionEnd = -1;
            int keyLine = -1;
            for (int i = 0; i < lines.Count && keyLine < 0; i++)
            {
                string text = lines[i].Trim();
                int pos = text.IndexOf('=');
                if (text.StartsWith("[") && text.EndsWith("]"))
                {
                    inSection = string.Equals(text.Substring(1, text.Length - 2).Trim(), Section, StringComparison.OrdinalIgnoreCase);
                    if (inSection)
                    {
                        sectionEnd = i + 1;
                    }
                }
                else if (inSection && pos > 0 && string.Equals(text.Substring(0, pos).Trim(), Key, StringComparison.OrdinalIgnoreCase))
                {
                    keyLine = i;
                }
                else if (inSection && text.Length > 0)
                {
                    sectionEnd = i + 1;
                }
            }
            if (keyLine >= 0)
            {
                lines[keyLine] = Key + "=" + Value;
            }
            else if (sectionEnd >= 0)
            {
                lines.Insert(sectionEnd, Key + "=" + Value);
            }
            else
            {
                lines.Add("[" + Section + "]");
                lines.Add(Key + "=" + Value);
            }
            File.WriteAllLines(iniFilePath, lines.ToArray(), Encoding.Default);
            return true;
        }
    }
}

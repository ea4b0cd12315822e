using System;
using System.IO;
using System.Text;
using Xunit;

// Parsers, PLUParameters and the current folder are static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    static class Helpers
    {
        /// <summary>
        /// The repository's root, above tests/bin/CONFIG/net48.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "plutest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A parser settings file with one Parameters section; pairs of ColName and value, an int
        /// value typed integer and any other string.
        /// </summary>
        public static string Settings(string folder, string typeName, params object[] pairs)
        {
            StringBuilder xml = new StringBuilder("<GenericParse><Parameters TypeName=\"" + typeName + "\">");
            for (int i = 0; i < pairs.Length; i += 2)
            {
                xml.AppendFormat("<Parameter Name=\"{0}\"><DisplayName>{0}</DisplayName><Value Type=\"{1}\">{2}</Value><ColName>{0}</ColName></Parameter>",
                    pairs[i], pairs[i + 1] is int ? "integer" : "string", pairs[i + 1]);
            }
            string file = Path.Combine(folder, "settings.xml");
            File.WriteAllText(file, xml.Append("</Parameters></GenericParse>").ToString());
            return file;
        }
    }
}

/*
 * Writes each PLU record as one comma-separated line to the file named by _DestFileName, creating
 * its folder first and replacing any existing file. Returns false when no file name is set or when
 * any step throws, and true otherwise, including for an empty list, which leaves an empty file.
 */
using LorreRo.Base.Output;
using LorreRo.Entity;
using BrasaLor;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace evveVel
{
    /// <summary>
    /// Fields follow a fixed order from PLUNum to DepartNo; the list is only read, though it is
    /// passed by ref.
    /// </summary>
    public class FennoVelTxtFileOutput : OutputBase
    {
        public override bool ExportToObject(ref List<PLUModel> PLUList)
        {
            if (string.IsNullOrEmpty(_DestFileName))
            {
                return false;
            }

            try
            {
                // GetFullPath turns a relative name into one based on the current directory;
                // CreateDirectory does nothing if the folder already exists.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_DestFileName)));
                // FileMode.Create truncates an existing file, so a failure partway through leaves
                // only the lines written before it.
                using (FileStream fs = new FileStream(_DestFileName, FileMode.Create))
                {
                    StringBuilder sb;
                    string text;
                    foreach (PLUModel plu in PLUList)
                    {
                        sb = new StringBuilder();

                        // Numbers are written in the invariant culture, and text that holds a
                        // comma is quoted, so every line keeps its 24 fields.
                        sb.AppendFormat("{0},", plu.PLUNum);
                        sb.AppendFormat("{0},", CsvField(plu.ArticleNum));
                        sb.AppendFormat("{0},", CsvField(plu.PLUDesc));
                        sb.AppendFormat("{0},", CsvField(plu.PLUDesc2));
                        sb.AppendFormat("{0},", plu.GroupNo);
                        sb.AppendFormat(CultureInfo.InvariantCulture, "{0},", plu.UnitPrice);
                        sb.AppendFormat(CultureInfo.InvariantCulture, "{0},", plu.SecondPrice);
                        sb.AppendFormat("{0},", plu.PriceRule);
                        sb.AppendFormat("{0},", plu.ByCount);
                        sb.AppendFormat("{0},", plu.TareNo);
                        sb.AppendFormat("{0},", plu.QtyPerItem);
                        sb.AppendFormat(CultureInfo.InvariantCulture, "{0},", plu.FixWeight);
                        sb.AppendFormat("{0},", plu.LabelNo);
                        sb.AppendFormat("{0},", plu.SecondLabelNo);
                        sb.AppendFormat("{0},", plu.SellByDays);
                        sb.AppendFormat("{0},", plu.BestBeforeDays);
                        sb.AppendFormat("{0},", plu.PackOnPrint);
                        sb.AppendFormat("{0},", plu.SellByPrint);
                        sb.AppendFormat("{0},", plu.BestBeforePrint);
                        sb.AppendFormat("{0},", plu.OpenPrice);
                        sb.AppendFormat("{0},", plu.ByDiscount);
                        sb.AppendFormat("{0},", plu.ExtraTextNo);
                        sb.AppendFormat("{0},", plu.NFNo);
                        // The last field ends the line with a bare \n, not \r\n.
                        sb.AppendFormat("{0}\n", plu.DepartNo);

                        text = sb.ToString();
                        // The bytes use Encoding.Default, whose code page depends on the machine
                        // and runtime, so the reading side must expect that same encoding.
                        fs.Write(Encoding.Default.GetBytes(text), 0, Encoding.Default.GetByteCount(text));
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}

/*
 * Writes a list of PLU records to a new text file, one line per record. Each line holds 25
 * comma-separated fields in a fixed order and ends with a line break. The path comes from the
 * inherited _DestFileName, which must be set before ExportToObject runs. Any failure makes the
 * method return false instead of throwing.
 */
using LorreRo.Base.Output;
using LorreRo.Entity;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace LorreRo.Output
{
    public class GenericTxtFileOutput : OutputBase
    {
        /// <summary>
        /// The list is only read, and the ref is never reassigned. An empty list yields an empty
        /// file and true.
        /// </summary>
        public override bool ExportToObject(ref List<PLUModel> PLUList)
        {
            try
            {
                // FileMode.CreateNew throws when the file already exists, so an earlier export is
                // never overwritten, and the catch turns that into false. A failure after this
                // point leaves a partial file behind.
                using (FileStream fileStream = new FileStream(_DestFileName, FileMode.CreateNew))
                {
                    foreach (PLUModel pLUModel in PLUList)
                    {
                        StringBuilder stringBuilder = new StringBuilder();
                        stringBuilder.AppendFormat("{0},", pLUModel.PLUNum);
                        stringBuilder.AppendFormat("{0},", CsvField(pLUModel.ArticleNum));
                        stringBuilder.AppendFormat("{0},", pLUModel.GroupNo);
                        // Decimal fields are written in the invariant culture, so a decimal comma
                        // adds no column.
                        stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "{0},", pLUModel.UnitPrice);
                        stringBuilder.AppendFormat("{0},", pLUModel.TareNo);
                        stringBuilder.AppendFormat("{0},", pLUModel.ExtraTextNo);
                        stringBuilder.AppendFormat("{0},", pLUModel.LabelNo);
                        stringBuilder.AppendFormat("{0},", pLUModel.SellByDays);
                        stringBuilder.AppendFormat("{0},", pLUModel.BestBeforeDays);
                        // FixWeight is formatted the same way as UnitPrice, so 0.25 is written as
                        // 0.25 even where the current culture gives 0,25.
                        stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "{0},", pLUModel.FixWeight);
                        stringBuilder.AppendFormat("{0},", pLUModel.ByCount);
                        stringBuilder.AppendFormat("{0},", pLUModel.OpenPrice);
                        stringBuilder.AppendFormat("{0},", pLUModel.ByDiscount);
                        // Text that holds a comma is quoted, so it shifts no later field.
                        stringBuilder.AppendFormat("{0},", CsvField(pLUModel.PLUDesc));
                        stringBuilder.AppendFormat("{0},", CsvField(pLUModel.PLUDesc2));
                        stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "{0},", pLUModel.SecondPrice);
                        stringBuilder.AppendFormat("{0},", pLUModel.PriceRule);
                        stringBuilder.AppendFormat("{0},", pLUModel.SecondLabelNo);
                        stringBuilder.AppendFormat("{0},", pLUModel.PackOnPrint);
                        stringBuilder.AppendFormat("{0},", pLUModel.SellByPrint);
                        stringBuilder.AppendFormat("{0},", pLUModel.BestBeforePrint);
                        stringBuilder.AppendFormat("{0},", pLUModel.QtyPerItem);
                        stringBuilder.AppendFormat("{0},", pLUModel.NFNo);
                        // DepartNo is the last field, so it has no trailing comma, and AppendLine
                        // then ends the record.
                        stringBuilder.AppendFormat("{0}", pLUModel.DepartNo);
                        stringBuilder.AppendLine();
                        string s = stringBuilder.ToString();
                        // Each line is encoded with Encoding.Default, so the file's bytes follow
                        // that platform setting, and no byte order mark is written.
                        fileStream.Write(Encoding.Default.GetBytes(s), 0, Encoding.Default.GetByteCount(s));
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

/*
 * Tests GenericParse end to end: reading CSV settings from an XML file built by Helpers.Settings,
 * parsing a CSV file into PLUModel rows by the mapped columns, and reading one sheet of an Excel
 * workbook. Helpers.Settings takes a folder, a section type name and then name/value pairs. The
 * tests touch static state: the private static parseParam field and the static PLUParameters sign
 * settings.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LorreRo.Base.Parse;
using LorreRo.Entity;
using LorreRo.Parse;
using Xunit;

namespace Tests
{
    public class ParseTests
    {
        [Fact]
        public void GetGenericParseParamReadsTheCsvSectionAndSetsTheProperties()
        {
            string folder = Helpers.NewFolder();
            List<GenericParamModel> list = new List<GenericParamModel>();
            string xml = Helpers.Settings(folder, "Csv", "Separator", ";", "TitleRow", 3, "PLUNumCol", 2);
            Assert.True(new GenericParse().GetGenericParseParam(ref list, ParseFileFormat.CSV, xml));
            Assert.Equal(3, list.Count);
            Assert.Equal("Csv", list[1].ParamType);
            Assert.Equal("integer", list[1].ValueType);
            // Reflection reads the private static parseParam field, because GetGenericParseParam
            // also stores the parsed settings there, not only in the list.
            GenericCsvParseParam param = (GenericCsvParseParam)typeof(GenericParse).GetField("parseParam", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.Equal(";", param.Separator);
            Assert.Equal(3, param.TitleRow);
            Assert.Equal(2, param.PLUNumCol);

            // The settings file is rewritten with only TitleRow, so Separator and PLUNumCol are
            // missing; the test expects this file to be rejected.
            File.WriteAllText(xml, "<GenericParse><Parameters TypeName=\"Csv\"><Parameter Name=\"TitleRow\"><DisplayName>Title</DisplayName><Value Type=\"integer\">2</Value></Parameter></Parameters></GenericParse>");
            Assert.False(new GenericParse().GetGenericParseParam(ref list, ParseFileFormat.CSV, xml));
        }

        [Fact]
        public void CsvParseReadsTheMappedColumnsAndWords()
        {
            string folder = Helpers.NewFolder();
            string xml = Helpers.Settings(folder, "Csv", "Separator", ";", "TitleRow", 3, "PLUNumCol", 1, "PLUDescCol", 2,
                "UnitPriceCol", 3, "ByCountCol", 4, "OpenPriceCol", 5, "ByDiscountCol", 6, "QtyPerItemCol", 7);
            string csv = Path.Combine(folder, "plu.csv");
            // Expected results: the row with PLU "x" is skipped, and the empty line ends parsing,
            // so "4;After" is never read. Words ignore case and surrounding spaces ("BY COUNT "
            // gives ByCount 1, " No" gives 0), and "by weight" gives ByCount 0. The empty
            // ByDiscount field gives 0. QtyPerItem 5000000000 is above the int range, so it must
            // be kept as a long.
            File.WriteAllLines(csv, new string[] { "title", "title", "1;Apple;12.5;by weight;yes;no;5000000000", "2;Pear;3;BY COUNT ; No; YES ;1",
                "x;Bad;1;0;0;0;1", "3;Plum;2;1;0;;1", "", "4;After;1;1;1;1;1" });
            List<PLUModel> list;
            Assert.True(new GenericParse(ParseFileFormat.CSV).ParseFile(csv, out list, xml));

            Assert.Equal(new long[] { 1, 2, 3 }, list.ConvertAll(p => p.PLUNum));
            Assert.Equal("Apple", list[0].PLUDesc);
            Assert.Equal(12.5m, list[0].UnitPrice);
            Assert.Equal(5000000000L, list[0].QtyPerItem);
            Assert.Equal(new int[] { 0, 1, 1 }, list.ConvertAll(p => p.ByCount));
            Assert.Equal(new int[] { 1, 0, 0 }, list.ConvertAll(p => p.OpenPrice));
            Assert.Equal(new int[] { 0, 1, 0 }, list.ConvertAll(p => p.ByDiscount));

            // With the signs enabled only the exact sign counts.
            File.WriteAllLines(csv, new string[] { "title", "title", "5;W;1;W;C;D;1", "6;Y;1;by weight;yes;yes;1" });
            // With the signs enabled, only the exact sign counts: "W", "C" and "D" give ByCount 0,
            // OpenPrice 1 and ByDiscount 1. Row 6's words no longer match, giving 1, 0 and 0.
            PLUParameters.sign_byweight_enabled = PLUParameters.sign_changeprice_enabled = PLUParameters.sign_discount_enabled = true;
            PLUParameters.sign_byweight = "W";
            PLUParameters.sign_changeprice = "C";
            PLUParameters.sign_discount = "D";
            try
            {
                Assert.True(new GenericParse(ParseFileFormat.CSV).ParseFile(csv, out list, xml));
            }
            finally
            {
                // The flags are static, so they are reset even if parsing throws; otherwise later
                // tests would see them still on.
                PLUParameters.sign_byweight_enabled = PLUParameters.sign_changeprice_enabled = PLUParameters.sign_discount_enabled = false;
            }
            Assert.Equal(new int[] { 0, 1 }, list.ConvertAll(p => p.ByCount));
            Assert.Equal(new int[] { 1, 0 }, list.ConvertAll(p => p.OpenPrice));
            Assert.Equal(new int[] { 1, 0 }, list.ConvertAll(p => p.ByDiscount));
        }

        [Fact]
        public void ExcelParseReadsTheSheetFromTheSettings()
        {
            // SheetIndex chooses which sheet of Sheets.xlsx is read; the expected rows 101 and 102
            // come from that sheet. No QtyPerItemCol is mapped here.
            string xml = Helpers.Settings(Helpers.NewFolder(), "Excel", "SheetIndex", 2, "TitleRow", 2, "PLUNumCol", 1, "PLUDescCol", 2,
                "UnitPriceCol", 3, "ByCountCol", 4, "OpenPriceCol", 5, "ByDiscountCol", 6);
            List<PLUModel> list;
            Assert.True(new GenericParse(ParseFileFormat.Excel).ParseFile(Path.Combine(Helpers.Root, "tests/data/Sheets.xlsx"), out list, xml));

            Assert.Equal(new long[] { 101, 102 }, list.ConvertAll(p => p.PLUNum));
            Assert.Equal(new string[] { "Apple", "Pear" }, list.ConvertAll(p => p.PLUDesc));
            Assert.Equal(new decimal[] { 12.5m, 3m }, list.ConvertAll(p => p.UnitPrice));
            Assert.Equal(new int[] { 0, 1 }, list.ConvertAll(p => p.ByCount));
            Assert.Equal(new int[] { 1, 0 }, list.ConvertAll(p => p.OpenPrice));
            Assert.Equal(new int[] { 1, 0 }, list.ConvertAll(p => p.ByDiscount));
        }
    }
}

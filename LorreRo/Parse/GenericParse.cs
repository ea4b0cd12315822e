/*
 * Reads PLU records either from an Excel workbook, through Excel automation, or from a separated
 * text file, depending on the import format given to the constructor. ParseFile passes the call to
 * ParseExcelFile or ParseCsvFile. Each of those first loads a column map from an XML settings file
 * through the private GetGenericParseParam, which fills the static ParamsList and builds the
 * static parseParam by setting its properties through reflection. The parser then casts parseParam
 * to the Excel or CSV parameter type and reads row by row, turning each mapped column into a
 * PLUModel field; most fields become 0 or an empty string when a value fails to convert, and the
 * cast expects parseParam to have been built for the same format.
 */
using LorreRo.Base.Parse;
using LorreRo.Entity;
using LorreRo.Parse;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using Excel;

namespace LorreRo.Parse
{
    /// <summary>
    /// The import format is fixed per instance, but the column settings are in static fields, so
    /// each parse reloads them from the XML file named in that call before reading.
    /// </summary>
    public class GenericParse : LorreRo.Base.Parse.ParseBase
    {
        /// <summary>
        /// These two fields are static, so they are shared by every GenericParse instance. Parsing
        /// from two instances at once, or with different formats, overwrites the other's settings.
        /// </summary>
        private static List<GenericParamModel> ParamsList = new List<GenericParamModel>();

        /// <summary>
        /// Holds a GenericExcelParseParam or a GenericCsvParseParam, whichever the most recent
        /// settings load created; each parser casts it to the type that matches its own format.
        /// </summary>
        private static ParseParamBase parseParam;

        /// <summary>
        /// With no argument, the parser treats its input as an Excel workbook.
        /// </summary>
        public GenericParse()
        {
            this._ImportFileFormat = LorreRo.Base.Parse.ParseFileFormat.Excel;
        }

        /// <summary>
        /// Any format other than Excel is handled by the CSV path, both in ParseFile and in the
        /// settings loaders.
        /// </summary>
        public GenericParse(LorreRo.Base.Parse.ParseFileFormat importFileFormat)
        {
            this._ImportFileFormat = importFileFormat;
        }

        /// <summary>
        /// 解析参数文件失败时，使用的默认值
        /// </summary>
        /// <returns></returns>
        private bool GetDefaultParseParam()
        {
            // Returns true and changes neither parseParam nor any list, so a missing settings file
            // counts as success and parsing goes on with whatever parseParam holds from an earlier
            // load.
            return true;
        }

        /// <summary>
        /// 根据xml配置文件，获取通用解析参数。并设置parseParam的值
        /// </summary>
        /// <param name="paramsList">返回属性和设置值的列表</param>
        /// <param name="importFileFormat">导入文件格式：excel，txt</param>
        /// <param name="xmlFileName"></param>
        /// <returns></returns>
        public bool GetGenericParseParam(ref List<GenericParamModel> paramsList, LorreRo.Base.Parse.ParseFileFormat importFileFormat, string xmlFileName)
        {

            // A missing settings file returns through GetDefaultParseParam, which leaves
            // paramsList and parseParam as they were.
            if (!File.Exists(xmlFileName))
            {
                return GetDefaultParseParam();
            }

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // A null XmlResolver stops the loader from fetching external DTDs or entities
                // referenced by the settings file.
                xmlDoc.XmlResolver = null;
                // A malformed settings file throws here, and the catch reports it as false.
                xmlDoc.Load(xmlFileName);
                // The XPath expressions below are relative to the root element, whatever its name.
                // The file is therefore expected to have a root that holds Parameters elements
                // with a TypeName attribute, each holding Parameter elements with a Name attribute
                // and DisplayName, Value (with a Type attribute) and ColName children.
                XmlNode xmlNode = xmlDoc.DocumentElement;
                string nodeName;
                string typeName;
                // Any format other than Excel reads the Csv section and creates a CSV parameter
                // object.
                if (importFileFormat == LorreRo.Base.Parse.ParseFileFormat.Excel)
                {
                    // The attribute test is an exact, case-sensitive match, so TypeName="excel"
                    // selects nothing. Parameter elements from every Parameters section named
                    // Excel are gathered in document order.
                    nodeName = "Parameters[@TypeName='Excel']/Parameter";
                    typeName = "Excel";
                    // parseParam is replaced before any Parameter is read, so if a later step
                    // throws, this new object stays in place with only the properties set up to
                    // that point.
                    parseParam = new GenericExcelParseParam();
                }
                else
                {
                    nodeName = "Parameters[@TypeName='Csv']/Parameter";
                    // Every format other than Excel selects the Csv section by this path.
                    typeName = "Csv";
                    // The CSV parameter object is created here, which is the type ParseCsvFile
                    // casts to.
                    parseParam = new GenericCsvParseParam();
                }

                // If no section matches, the node list is empty. paramsList then ends up cleared,
                // no property is set, and the method still returns true.
                XmlNodeList list = xmlNode.SelectNodes(nodeName);
                // The list is cleared only after Load succeeds. If Load fails, the caller's list
                // keeps its old contents.
                paramsList.Clear();
                // Each Parameter element becomes one GenericParamModel, added in document order.
                foreach (XmlNode node in list)
                {
                    GenericParamModel model = new GenericParamModel();
                    // If a Parameter node lacks @Name, DisplayName, Value, Value/@Type or ColName,
                    // SelectSingleNode returns null and the whole load fails with false. A partial
                    // list may be left behind.
                    model.ParamName = node.SelectSingleNode("@Name").InnerText;
                    // ParamType records the format chosen by the caller, not anything read from
                    // the XML.
                    model.ParamType = typeName;
                    model.DisplayName = node.SelectSingleNode("DisplayName").InnerText;
                    // InnerText is taken untrimmed, so a string property such as a separator keeps
                    // any spaces written in the file.
                    model.Value = node.SelectSingleNode("Value").InnerText;
                    // The type is read from an attribute on the Value element, as in <Value
                    // Type="Integer">3</Value>.
                    model.ValueType = node.SelectSingleNode("Value/@Type").InnerText;
                    // ColName is what links an entry to a property of the parameter object.
                    // ParamName and DisplayName are only carried into the list.
                    model.ColName = node.SelectSingleNode("ColName").InnerText;
                    paramsList.Add(model);
                }
                //设置parseParam的值
                PropertyInfo[] propInfos = parseParam.GetType().GetProperties();
                // For each property, only the first model whose ColName matches is used, because
                // every branch breaks. A later duplicate entry for the same property is ignored.
                foreach (PropertyInfo propInfo in propInfos)
                {
                    // For each property, the list is searched in document order.
                    foreach (GenericParamModel model in paramsList)
                    {
                        // The comparison is ordinal and case-sensitive, so ColName must spell the
                        // property name exactly, for example PLUNumCol.
                        if (propInfo.Name == model.ColName )
                        {
                            // ValueType is lowered before the comparison, so "String", "STRING"
                            // and "string" all select this branch.
                            if (model.ValueType.ToLower() == "string")
                            {
                                // The text is assigned as it is. If the target property is not a
                                // string, SetValue throws and the whole load returns false.
                                propInfo.SetValue(parseParam, model.Value, null);                                
                                break;
                            }                           
                            else if (model.ValueType.ToLower() == "integer" && !string.IsNullOrEmpty(model.Value))
                            {
                                // Convert.ToInt32 parses the text in the current culture. "3"
                                // gives 3, and " 3 " also gives 3 because surrounding spaces are
                                // allowed. "3.0" or "abc" throws, and the load returns false.
                                propInfo.SetValue(parseParam, Convert.ToInt32(model.Value), null);
                                break;
                            }
                            // An integer entry with an empty Value, or any other ValueType such as
                            // "decimal", leaves the property at its current value but still ends
                            // the search for that property.
                            break;
                        }
                    }
                }
                // True means every entry was read; it does not mean that any property was matched.
                return true;
            }
            catch
            {
                // Any exception ends here, from a missing child node to a bad integer. parseParam
                // is left as the newly created object, possibly with some properties already set.
                return false;
            }
        }

        /// <summary>
        /// 根据xml配置文件，获取通用解析参数
        /// </summary>
        /// <param name="xmlFileName"></param>
        /// <returns></returns>
        private bool GetGenericParseParam(string xmlFileName)
        {
            // Same steps as the public overload, but the format comes from _ImportFileFormat and
            // the entries go into the static ParamsList. Both parsers call this overload before
            // they read any data.
            if (!File.Exists(xmlFileName))
            {
                // As in the public overload, a missing file counts as success and leaves
                // ParamsList and parseParam unchanged.
                return GetDefaultParseParam();
            }

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // The same guard against external DTDs and entities as in the public overload.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(xmlFileName);
                XmlNode xmlNode = xmlDoc.DocumentElement;
                string nodeName;
                string typeName;
                // As in the public overload, any format other than Excel reads the Csv section.
                if (this._ImportFileFormat == LorreRo.Base.Parse.ParseFileFormat.Excel)
                {
                    nodeName = "Parameters[@TypeName='Excel']/Parameter";
                    typeName = "Excel";
                    parseParam = new GenericExcelParseParam();
                }
                else
                {
                    nodeName = "Parameters[@TypeName='Csv']/Parameter";
                    typeName = "Csv";
                    parseParam = new GenericCsvParseParam();
                }

                XmlNodeList list = xmlNode.SelectNodes(nodeName);
                // Clearing the static list discards the entries of any earlier load, including a
                // load made by another instance.
                ParamsList.Clear();
                foreach (XmlNode node in list)
                {
                    GenericParamModel model = new GenericParamModel();
                    // A Parameter without a Name attribute makes SelectSingleNode return null.
                    // Reading InnerText then throws, and the load returns false.
                    model.ParamName = node.SelectSingleNode("@Name").InnerText;
                    model.ParamType = typeName;
                    model.DisplayName = node.SelectSingleNode("DisplayName").InnerText;
                    model.Value = node.SelectSingleNode("Value").InnerText;
                    model.ValueType = node.SelectSingleNode("Value/@Type").InnerText;
                    model.ColName = node.SelectSingleNode("ColName").InnerText;
                    ParamsList.Add(model);
                }
                //设置parseParam的值
                PropertyInfo[] propInfos = parseParam.GetType().GetProperties();
                // GetProperties returns the public properties of the concrete parameter type, so
                // only names that this type declares can be set.
                foreach (PropertyInfo propInfo in propInfos)
                {
                    // Only the first entry whose ColName matches the property is used, as in the
                    // public overload.
                    foreach (GenericParamModel model in ParamsList)
                    {
                        if (propInfo.Name == model.ColName)
                        {
                            if (model.ValueType.ToLower() == "string")
                            {
                                propInfo.SetValue(parseParam, model.Value, null);
                                break;
                            }
                            else if (model.ValueType.ToLower() == "integer" && !string.IsNullOrEmpty(model.Value))
                            {
                                // Text that is not an integer throws here, and the load returns
                                // false.
                                propInfo.SetValue(parseParam, Convert.ToInt32(model.Value), null);
                                break;
                            }
                            // Entries of other types, and integer entries with an empty Value, are
                            // ignored here too.
                            break;
                        }
                    }
                }
                return true;
            }
            catch
            {
                // A false here makes ParseExcelFile and ParseCsvFile return false without reading
                // any data.
                return false;
            }
        }

        /// <summary>
        /// 解析外部数据，转换到目标文件 
        /// </summary>
        /// <param name="destFileName"></param>
        /// <param name="PLUList">解析后的PLU</param>
        /// <param name="xmlFileName">xmlFileName</param>
        /// <returns></returns>
        public override bool ParseFile(string destFileName, out List<PLUModel> PLUList, string xmlFileName)
        {
            // The format set in the constructor decides the parser. destFileName is the file that
            // is read, not a file that is written.
            if (this._ImportFileFormat == LorreRo.Base.Parse.ParseFileFormat.Excel)
            {
                return ParseExcelFile(destFileName, out PLUList, xmlFileName);
            }
            else
            {
                // On some failures the CSV parser leaves PLUList null, while the Excel parser
                // always hands back a list.
                return ParseCsvFile(destFileName, out PLUList, xmlFileName);
            }
        }

        /// <summary>
        /// 解析excel文件，读取PLU数据
        /// </summary>
        /// <param name="destFileName">目的文件名</param>
        /// <param name="xmlFileName">配置文件名</param>
        /// <param name="PLUList">解析出的PLU列表</param>
        /// <returns></returns>
        private bool ParseExcelFile(string destFileName, out List<PLUModel> PLUList, string xmlFileName)
        {
            // The out list is created before any check, so every return from this method hands
            // back a list, even a return of false. On failure it may hold the rows read before the
            // error.
            PLUList = new List<PLUModel>();
            // A missing input file returns false before Excel is started.
            if (!File.Exists(destFileName))
            {
                return false;
            }
            // result stays true unless the outer catch runs. Early returns inside the try do not
            // use it.
            bool result = true;
            // Starts an Excel process. Quit in the finally block ends it on both success and
            // failure.
            Excel.Application excelApp = new Excel.Application();
            try
            {
                // Settings that fail to load give false.
                if (!GetGenericParseParam(xmlFileName))
                {
                    // This return happens inside the try, so the finally block still quits Excel.
                    return false;
                }
                if (excelApp == null)
                {                    
                    return false;
                }

                // Events are turned off only while the workbook opens, so workbook open macros or
                // handlers do not run. They are turned back on right after.
                excelApp.EnableEvents = false;
                // Only the file name is passed. The other fourteen arguments are Missing.Value, so
                // Excel applies its own defaults for them.
                Excel.Workbook workbook = excelApp.Workbooks.Open(destFileName, System.Reflection.Missing.Value,
                        System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, 
                        System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, 
                        System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, 
                        System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, 
                        System.Reflection.Missing.Value);

                excelApp.EnableEvents = true;
                // The cast throws if parseParam was built for CSV, and the outer catch turns that
                // into false.
                GenericExcelParseParam param = (GenericExcelParseParam)parseParam;
                int sheetIndex = param.SheetIndex;
                Excel.Worksheet worksheet;
                // A SheetIndex of 0 or less selects the sheet that is active when the workbook
                // opens.
                if (sheetIndex <= 0)
                {
                    // If the active sheet is a chart sheet rather than a worksheet, this cast
                    // throws and the method returns false.
                    worksheet = (Excel.Worksheet)workbook.ActiveSheet;                   
                }
                else
                {
                    // Worksheets is indexed from 1. An index past the sheet count throws, and the
                    // method returns false.
                    worksheet = (Excel.Worksheet)workbook.Worksheets[sheetIndex];
                }

                // TitleRow is the first row read. With TitleRow 2, row 1 is left as a header and
                // reading starts at row 2.
                int titleRow = param.TitleRow;
                string textVal = "";
                // Reading stops at the first row whose PLU number converts to 0. This includes a
                // blank cell, because null converts to 0. If no row does, reading stops after row
                // 65535.
                for (int row = titleRow; row <= 65535; row++)
                {
                    // A fresh model is made for each row, so no field carries over from the
                    // previous row.
                    PLUModel pluModel = new PLUModel();
                    try
                    {
                        Excel.Range rang =
                            (Excel.Range)worksheet.Cells[row, param.PLUNumCol];
                        // Value2 gives a double for a number cell, and Convert.ToInt64 rounds it
                        // to the nearest whole number, with halves going to the even number. So
                        // 12.4 gives 12 and 12.5 also gives 12. A text cell such as "123" is
                        // parsed as a number.
                        pluModel.PLUNum = Convert.ToInt64(rang.Value2);
                        // A PLU cell that fails to convert, for example text, skips the row and
                        // does not end the loop.
                        if (pluModel.PLUNum == 0)
                        {
                            // Leaving the loop here still reaches workbook.Close below.
                            break;
                        }
                    }
                    catch
                    {
                        // The half-built model is dropped, and nothing is added for this row.
                        continue;
                    }
                    try
                    {
                        // A column index of 0 or less means the field is not mapped, and it takes
                        // its default value.
                        if (param.ArticleNumCol > 0)
                        {
                            Excel.Range rang =
                                (Excel.Range)worksheet.Cells[row, param.ArticleNumCol];
                            // A number cell comes back as a double and is turned into text in the
                            // current culture, so 1234 gives "1234". A blank cell gives "",
                            // because Convert.ToString of null returns an empty string.
                            pluModel.ArticleNum = Convert.ToString(rang.Value2);
                        }
                        else
                        {
                            pluModel.ArticleNum = "";
                        }
                    }
                    catch
                    {
                        pluModel.ArticleNum = "";
                    }

                    try
                    {
                        // Each optional column is read only when its index is above 0.
                        if (param.GroupNoCol > 0)
                        {
                            Excel.Range rang =
                                (Excel.Range)worksheet.Cells[row, param.GroupNoCol];
                            // A fractional group number is rounded the same way as the PLU number.
                            pluModel.GroupNo = Convert.ToInt32(rang.Value2);
                        }
                        else
                        {
                            pluModel.GroupNo = 0;
                        }
                    }
                    catch
                    {
                        // Text, or a number outside the int range, throws and is stored as 0.
                        pluModel.GroupNo = 0;
                    }

                    try
                    {
                        // UnitPriceCol is not checked for being greater than 0. An unmapped price
                        // makes Cells throw, and the catch sets the price to 0.
                        Excel.Range rang =
                            (Excel.Range)worksheet.Cells[row, param.UnitPriceCol];
                        // Value2 gives a number as a double, and Convert.ToDecimal keeps its
                        // value. A text cell is parsed in the current culture, so "12.50" fails
                        // where the decimal mark is a comma, and the price becomes 0.
                        pluModel.UnitPrice = Convert.ToDecimal(rang.Value2);

                    }
                    catch
                    {
                        pluModel.UnitPrice = 0;
                    }

                    try
                    {
                        // The integer fields from here on follow one pattern: a mapped column is
                        // read and rounded, and an unmapped column or a failed conversion gives 0.
                        if (param.TareNoCol > 0)
                        {
                            Excel.Range rang =
                                (Excel.Range)worksheet.Cells[row, param.TareNoCol];
                            pluModel.TareNo = Convert.ToInt32(rang.Value2);
                        }
                        else
                        {
                            pluModel.TareNo = 0;
                        }
                    }
                    catch
                    {
                        pluModel.TareNo = 0;
                    }
                    try
                    {
                        if (param.ExtraTextNoCol > 0)
                        {
                            Excel.Range rang =
                                (Excel.Range)worksheet.Cells[row, param.ExtraTextNoCol];
                            pluModel.ExtraTextNo = Convert.ToInt32(rang.Value2);
                        }
                        else
                        {
                            pluModel.ExtraTextNo = 0;
                        }
                    }
                    catch
                    {
                        pluModel.ExtraTextNo = 0;
                    }
                    try
                    {
                        if (param.LabelNoCol > 0)
                        {
                            Excel.Range rang =
                                (Excel.Range)worksheet.Cells[row, param.LabelNoCol];
                            pluModel.LabelNo = Convert.ToInt32(rang.Value2);
                        }
                        else
                        {
                            pluModel.LabelNo = 0;
                        }
                    }
                    catch
                    {
                        pluModel.LabelNo = 0;
                    }
                    try
                    {
                        if (param.SellByDaysCol > 0)
                        {
                            Excel.Range rang =
                                (Excel.Range)worksheet.Cells[row, param.SellByDaysCol];
                            // Day counts are rounded, so a cell holding 7.6 gives 8.
                            pluModel.SellByDays = Convert.ToInt32(rang.Value2);
                        }
                        else
                        {
                            pluModel.SellByDays = 0;
                        }
                    }
                    catch
                    {
                        pluModel.SellByDays = 0;
                    }
                    try
                    {
                        if (param.BestBeforeDaysCol > 0)
                        {
                            Excel.Range rang =
                                (Excel.Range)worksheet.Cells[row, param.BestBeforeDaysCol];
                            pluModel.BestBeforeDays = Convert.ToInt32(rang.Value2);
                        }
                        else
                        {
                            pluModel.BestBeforeDays = 0;
                        }
                    }
                    catch
                    {
                        pluModel.BestBeforeDays = 0;
                    }
                    try
                    {
                        if (param.FixWeightCol > 0)
                        {
                            Excel.Range rang =
                                (Excel.Range)worksheet.Cells[row, param.FixWeightCol];
                            // FixWeight keeps the fractional part of the cell, so 0.25 stays 0.25,
                            // unlike the integer fields.
                            pluModel.FixWeight = Convert.ToDecimal(rang.Value2);
                        }
                        else
                        {
                            pluModel.FixWeight = 0;
                        }
                    }
                    catch
                    {
                        pluModel.FixWeight = 0;
                    }
                    try
                    {
                        if (param.ByCountCol > 0)
                        {
                            //1代表Count，0代表weight
                            Excel.Range rang =
                                (Excel.Range)worksheet.Cells[row, param.ByCountCol];
                            // Convert.ToString of a blank cell gives "", so Trim does not throw
                            // here and a blank reaches the checks below.
                            textVal = Convert.ToString(rang.Value2).Trim();
                            // When a custom by-weight sign is configured, only an exact match
                            // means by weight (0). Any other text, even a blank, means by count
                            // (1).
                            if (PLUParameters.sign_byweight_enabled)
                            {
                                // With sign_byweight set to "W", a cell holding " W " trims to "W"
                                // and gives 0, while "w" gives 1 because the comparison is
                                // case-sensitive.
                                pluModel.ByCount = textVal.Equals(PLUParameters.sign_byweight) ? 0 : 1;
                            }
                            else
                            {
                                // Without a custom sign, Chinese and English by-weight or by-count
                                // words are recognized. Anything else must be numeric, or the
                                // catch sets 0.
                                if (textVal.Equals("以重计价")|| textVal.ToUpper().Equals("BY WEIGHT")|| textVal.Equals("计重"))
                                {
                                    pluModel.ByCount = 0;
                                }
                                else if (textVal.Equals("以数计价") || textVal.ToUpper().Equals("BY COUNT") ||
                                         textVal.Equals("计数"))
                                {
                                    pluModel.ByCount = 1;
                                }
                                else
                                {
                                    // A numeric cell is rounded like the other integer fields and
                                    // is not limited to 0 or 1, so 2 is stored as 2.
                                    pluModel.ByCount = Convert.ToInt32(rang.Value2);
                                }
                            }
                        }
                        else
                        {
                            pluModel.ByCount = 0;
                        }
                    }
                    catch
                    {
                        pluModel.ByCount = 0;
                    }
                    try
                    {
                        if (param.OpenPriceCol > 0)
                        {
                            Excel.Range rang =
                                (Excel.Range)worksheet.Cells[row, param.OpenPriceCol];
                            // As with ByCount, a blank cell gives "" and the value is trimmed
                            // before any comparison.
                            textVal = Convert.ToString(rang.Value2).Trim();
                            if (PLUParameters.sign_changeprice_enabled)
                            {
                                // With a custom sign set, only an exact match of the trimmed cell
                                // means open price (1). Everything else gives 0.
                                pluModel.OpenPrice = textVal.Equals(PLUParameters.sign_changeprice) ? 1 : 0;
                            }
                            else
                            {
                                // ToUpper makes the English words case-insensitive, so "yes",
                                // "Yes" and "YES" all give 1. The Chinese words must match
                                // exactly.
                                if (textVal.Equals("是") || textVal.ToUpper().Equals("YES"))
                                {
                                    pluModel.OpenPrice = 1;
                                }
                                else if (textVal.Equals("否") || textVal.ToUpper().Equals("NO"))
                                {
                                    pluModel.OpenPrice = 0;
                                }
                                else
                                {
                                    // A numeric cell is kept as a rounded integer and is not
                                    // limited to 0 or 1. Text that matches no word throws, and the
                                    // catch sets 0.
                                    pluModel.OpenPrice = Convert.ToInt32(rang.Value2);
                                }
                            }
                        }
                        else
                        {
                            pluModel.OpenPrice = 0;
                        }
                    }
                    catch
                    {
                        pluModel.OpenPrice = 0;
                    }
                    try
                    {
                        if (param.ByDiscountCol > 0)
                        {
                            Excel.Range rang =
                                (Excel.Range)worksheet.Cells[row, param.ByDiscountCol];
                            textVal = Convert.ToString(rang.Value2).Trim();
                            if (PLUParameters.sign_discount_enabled)
                            {
                                // With a custom discount sign, only an exact, case-sensitive match
                                // of the trimmed cell gives 1. Every other value, a blank
                                // included, gives 0.
                                pluModel.ByDiscount = textVal.Equals(PLUParameters.sign_discount) ? 1 : 0;
                            }
                            else
                            {
                                if (textVal.Equals("是") || textVal.ToUpper().Equals("YES"))
                                {
                                    pluModel.ByDiscount = 1;
                                }
                                else if (textVal.Equals("否") || textVal.ToUpper().Equals("NO"))
                                {
                                    pluModel.ByDiscount = 0;
                                }
                                else
                                {
                                    // As with open price, a numeric cell is stored without a check
                                    // that it is 0 or 1.
                                    pluModel.ByDiscount = Convert.ToInt32(rang.Value2);
                                }
                            }
                        }
                        else
                        {
                            pluModel.ByDiscount = 0;
                        }
                    }
                    catch
                    {
                        pluModel.ByDiscount = 0;
                    }
                    try
                    {
                        if (param.PLUDescCol > 0)
                        {
                            Excel.Range rang =
                                (Excel.Range)worksheet.Cells[row, param.PLUDescCol];
                            // Descriptions are not trimmed. A number cell turns into its text form
                            // in the current culture.
                            pluModel.PLUDesc = Convert.ToString(rang.Value2);
                        }
                        else
                        {
                            // An unmapped description is stored as an empty string rather than
                            // left null.
                            pluModel.PLUDesc = "";
                        }
                    }
                    catch
                    {
                        pluModel.PLUDesc = "";
                    }
                    try
                    {
                        if (param.PLUDesc2Col > 0)
                        {
                            Excel.Range rang =
                                (Excel.Range)worksheet.Cells[row, param.PLUDesc2Col];
                            pluModel.PLUDesc2 = Convert.ToString(rang.Value2);
                        }
                        else
                        {
                            pluModel.PLUDesc2 = "";
                        }
                    }
                    catch
                    {
                        pluModel.PLUDesc2 = "";
                    }
                    try
                    {
                        if (param.SecondPriceCol > 0)
                        {
                            Excel.Range rang =
                                (Excel.Range)worksheet.Cells[row, param.SecondPriceCol];
                            // The second price converts like the unit price, so text with a
                            // decimal mark that does not fit the current culture gives 0.
                            pluModel.SecondPrice = Convert.ToDecimal(rang.Value2);
                        }
                        else
                        {
                            pluModel.SecondPrice = 0;
                        }
                    }
                    catch
                    {
                        pluModel.SecondPrice = 0;
                    }
                    try
                    {
                        if (param.PriceRuleCol > 0)
                        {
                            Excel.Range rang =
                                (Excel.Range)worksheet.Cells[row, param.PriceRuleCol];
                            pluModel.PriceRule = Convert.ToInt32(rang.Value2);
                        }
                        else
                        {
                            pluModel.PriceRule = 0;
                        }
                    }
                    catch
                    {
                        pluModel.PriceRule = 0;
                    }
                    try
                    {
                        if (param.SecondLableNoCol > 0)
                        {
                            Excel.Range rang =
                                (Excel.Range)worksheet.Cells[row, param.SecondLableNoCol];
                            pluModel.SecondLabelNo = Convert.ToInt32(rang.Value2);
                        }
                        else
                        {
                            pluModel.SecondLabelNo = 0;
                        }
                    }
                    catch
                    {
                        pluModel.SecondLabelNo = 0;
                    }
                    try
                    {
                        if (param.PackOnPrinCol > 0)
                        {
                            Excel.Range rang =
                                (Excel.Range)worksheet.Cells[row, param.PackOnPrinCol];
                            pluModel.PackOnPrint = Convert.ToInt32(rang.Value2);
                        }
                        else
                        {
                            pluModel.PackOnPrint = 0;
                        }
                    }
                    catch
                    {
                        pluModel.PackOnPrint = 0;
                    }
                    try
                    {
                        if (param.SellByPrintCol > 0)
                        {
                            Excel.Range rang =
                                (Excel.Range)worksheet.Cells[row, param.SellByPrintCol];
                            pluModel.SellByPrint = Convert.ToInt32(rang.Value2);
                        }
                        else
                        {
                            pluModel.SellByPrint = 0;
                        }
                    }
                    catch
                    {
                        pluModel.SellByPrint = 0;
                    }
                    try
                    {
                        if (param.BestBeforePrintCol > 0)
                        {
                            Excel.Range rang =
                                (Excel.Range)worksheet.Cells[row, param.BestBeforePrintCol];
                            pluModel.BestBeforePrint = Convert.ToInt32(rang.Value2);
                        }
                        else
                        {
                            pluModel.BestBeforePrint = 0;
                        }
                    }
                    catch
                    {
                        pluModel.BestBeforePrint = 0;
                    }
                    try
                    {
                        if (param.QtyPerItemCol > 0)
                        {
                            Excel.Range rang =
                                (Excel.Range)worksheet.Cells[row, param.QtyPerItemCol];
                            // QtyPerItem is read as a 64-bit value, so a count above 2147483647
                            // still fits.
                            pluModel.QtyPerItem = Convert.ToInt64(rang.Value2);
                        }
                        else
                        {
                            pluModel.QtyPerItem = 0;
                        }
                    }
                    catch
                    {
                        pluModel.QtyPerItem = 0;
                    }
                    try
                    {
                        if (param.NFNoCol > 0)
                        {
                            Excel.Range rang =
                                (Excel.Range)worksheet.Cells[row, param.NFNoCol];
                            pluModel.NFNo = Convert.ToInt32(rang.Value2);
                        }
                        else
                        {
                            pluModel.NFNo = 0;
                        }
                    }
                    catch
                    {
                        pluModel.NFNo = 0;
                    }
                    try
                    {
                        if (param.DepartNoCol > 0)
                        {
                            Excel.Range rang =
                                (Excel.Range)worksheet.Cells[row, param.DepartNoCol];
                            pluModel.DepartNo = Convert.ToInt32(rang.Value2);
                        }
                        else
                        {
                            pluModel.DepartNo = 0;
                        }
                    }
                    catch
                    {
                        pluModel.DepartNo = 0;
                    }                   

                    // Every row that gets past the PLU check is added, even when all its other
                    // fields took their default values.
                    PLUList.Add(pluModel);
                }

                // Closes the workbook without saving. It is not closed if an exception happens
                // before this line, although Quit still runs.
                workbook.Close(System.Reflection.Missing.Value, destFileName, System.Reflection.Missing.Value);

            }
            catch
            {
                // The rows read before the failure stay in PLUList, so the caller gets a partial
                // list together with false.
                result = false;
            }
            finally
            {
                //退出
                excelApp.Quit();
            }
            return result;
        }

        /// <summary>
        /// 解析csv文件，读取PLU数据
        /// </summary>
        /// <param name="destFileName"></param>
        /// <param name="xmlFileName"></param>
        /// <param name="PLUList"></param>
        /// <returns></returns>
        private bool ParseCsvFile(string destFileName, out List<PLUModel> PLUList, string xmlFileName)
        {
            // Unlike the Excel parser, the out list starts as null. It is created only after the
            // header lines are skipped, so the early false returns leave it null.
            PLUList = null;
            string lineText = "";
            // A missing input file returns false with PLUList null, and the settings file is not
            // read.
            if (!File.Exists(destFileName))
            {
                return false;
            }

            try
            {
                PLUModel pluModel;
                // Settings that fail to load give false.
                if (!GetGenericParseParam(xmlFileName))
                {
                    // PLUList is still null at this return.
                    return false;
                }
                // The cast throws if parseParam was built for Excel. The outer catch then returns
                // false, with PLUList still null.
                GenericCsvParseParam param = (GenericCsvParseParam)parseParam;
                // Reads with the machine's ANSI code page. A UTF-8 file without a BOM shows wrong
                // characters for Chinese text.
                using (StreamReader reader = new StreamReader(destFileName, System.Text.Encoding.Default))
                {
                    // A TitleRow of 1 or less skips nothing, and data starts at the first line.
                    int titleRow = param.TitleRow;
                    // Skips TitleRow-1 lines. With TitleRow 3, lines 1 and 2 are header lines and
                    // data starts at line 3.
                    for (int row = 1; row < titleRow; row++)
                    {
                        // A file shorter than the header stops the skipping here. The loop below
                        // then reads nothing, and the method returns true with an empty list.
                        if (reader.EndOfStream)
                        {
                            break;
                        }
                        // The header lines are read and thrown away.
                        lineText = reader.ReadLine();                        
                    }
                    PLUList = new List<PLUModel>();
                    string textVal = string.Empty;
                    string[] dataArr;
                    while (!reader.EndOfStream)
                    {
                        // The outer try covers one line. An exception that no field-level try
                        // catches drops that line, and reading moves on to the next line.
                        try
                        {
                            pluModel = new PLUModel();
                            textVal = "";
                            // ReadLine removes the line ending, whether it is CR, LF or CR LF.
                            lineText = reader.ReadLine();
                            // The first empty line ends the import, so any data after a blank line
                            // is not read.
                            if (string.IsNullOrEmpty(lineText))
                            {
                                // The break leaves the loop, the using block closes the reader,
                                // and the method returns true with the lines read so far.
                                break;
                            }
                            // Column numbers in the settings are 1-based. Column 1 is dataArr[0].
                            dataArr = lineText.Split(new string[] { param.Separator }, StringSplitOptions.None);
                            // A PLUNumCol of 0 or less leaves PLUNum at its default. Unlike the
                            // Excel parser, a PLU number of 0 does not stop reading.
                            if (param.PLUNumCol - 1 >= 0)
                            {
                                // PLU number, article number and group number are converted with
                                // no catch of their own. A bad or missing value skips the whole
                                // line through the outer catch.
                                pluModel.PLUNum = Convert.ToInt64(dataArr[param.PLUNumCol - 1]);
                            }
                            // The article number is taken as raw text, spaces included.
                            if (param.ArticleNumCol - 1 >= 0)
                            {
                                pluModel.ArticleNum = Convert.ToString(dataArr[param.ArticleNumCol - 1]);
                            }
                            if (param.GroupNoCol - 1 >= 0)
                            {
                                pluModel.GroupNo = Convert.ToInt32(dataArr[param.GroupNoCol - 1]);
                            }

                            try
                            {
                                if (param.UnitPriceCol - 1 >= 0)
                                {
                                    // Convert.ToDecimal parses in the current culture, so "12.50"
                                    // gives 12.50 where the decimal mark is a point. An empty
                                    // field throws, and the price becomes 0.
                                    pluModel.UnitPrice = Convert.ToDecimal(dataArr[param.UnitPriceCol - 1]);
                                }
                            }
                            catch
                            {
                                pluModel.UnitPrice = 0;
                            }
                            try
                            {
                                if (param.TareNoCol - 1 >= 0)
                                {
                                    // Integer fields parse the text as it is, so "7" and " 7 "
                                    // give 7. "7.0", an empty field, or a column index past the
                                    // end of the line throws, and the field becomes 0.
                                    pluModel.TareNo = Convert.ToInt32(dataArr[param.TareNoCol - 1]);
                                }
                            }
                            catch
                            {
                                pluModel.TareNo = 0;
                            }
                            try
                            {
                                if (param.ExtraTextNoCol - 1 >= 0)
                                {
                                    pluModel.ExtraTextNo = Convert.ToInt32(dataArr[param.ExtraTextNoCol - 1]);
                                }
                            }
                            catch
                            {
                                pluModel.ExtraTextNo = 0;
                            }
                            try
                            {
                                if (param.LabelNoCol - 1 >= 0)
                                {
                                    pluModel.LabelNo = Convert.ToInt32(dataArr[param.LabelNoCol - 1]);
                                }
                            }
                            catch
                            {
                                pluModel.LabelNo = 0;
                            }
                            try
                            {
                                if (param.SellByDaysCol - 1 >= 0)
                                {
                                    pluModel.SellByDays = Convert.ToInt32(dataArr[param.SellByDaysCol - 1]);
                                }
                            }
                            catch
                            {
                                pluModel.SellByDays = 0;
                            }
                            try
                            {
                                if (param.BestBeforeDaysCol - 1 >= 0)
                                {
                                    pluModel.BestBeforeDays = Convert.ToInt32(dataArr[param.BestBeforeDaysCol - 1]);
                                }
                            }
                            catch
                            {
                                pluModel.BestBeforeDays = 0;
                            }
                            try
                            {
                                if (param.FixWeightCol - 1 >= 0)
                                {
                                    // Fix weight is parsed as a decimal in the current culture,
                                    // and an empty field gives 0 through the catch.
                                    pluModel.FixWeight = Convert.ToDecimal(dataArr[param.FixWeightCol - 1]);
                                }
                            }
                            catch
                            {
                                pluModel.FixWeight = 0;
                            }
                            try
                            {
                                // An empty field is turned into "0" before any comparison, so
                                // without a custom sign a blank means by weight.
                                if (param.ByCountCol - 1 >= 0)
                                {
                                    //1代表Count，0代表weight
                                    textVal = dataArr[param.ByCountCol - 1] == string.Empty ? "0" : dataArr[param.ByCountCol - 1];
                                    // With sign_byweight set to "W", the field "W" gives 0 but "
                                    // W" gives 1.
                                    if (PLUParameters.sign_byweight_enabled)
                                    {
                                        // With a custom sign set, the untrimmed field is compared.
                                        // Only an exact match gives 0; anything else gives 1.
                                        textVal = textVal.Equals(PLUParameters.sign_byweight) ? "0" : "1";
                                    }
                                    else
                                    {
                                        // Keywords are compared after trimming, and the English
                                        // ones without regard to case, so " by weight " gives 0.
                                        // Other text is left for the numeric conversion.
                                        if (textVal.Trim().ToUpper().Equals("BY WEIGHT") ||
                                            textVal.Trim().Equals("计重") ||
                                            textVal.Trim().Equals("以重计价"))
                                        {
                                            textVal = "0";
                                        }
                                        else if (textVal.Trim().ToUpper().Equals("BY COUNT") ||
                                                 textVal.Trim().Equals("计数") ||
                                                 textVal.Trim().Equals("以数计价"))
                                        {
                                            textVal = "1";
                                        }

                                    }
                                    // Text that is neither a keyword nor a number ends up in the
                                    // catch and becomes 0.
                                    pluModel.ByCount = Convert.ToInt32(textVal);
                                }

                            }
                            catch
                            {
                                pluModel.ByCount = 0;
                            }
                            try
                            {
                                // An empty field becomes "0", so without a custom sign a blank
                                // means no open price.
                                if (param.OpenPriceCol - 1 >= 0)
                                {
                                    //1代表是，0代表否
                                    textVal = dataArr[param.OpenPriceCol - 1] == string.Empty ? "0" : dataArr[param.OpenPriceCol - 1];
                                    if (PLUParameters.sign_changeprice_enabled)
                                    {
                                        // Only an exact, untrimmed match of the custom sign gives
                                        // 1. Empty fields, after becoming "0", give 0.
                                        textVal = textVal.Equals(PLUParameters.sign_changeprice) ? "1" : "0";
                                    }
                                    else
                                    {
                                        // The English words are compared trimmed and without
                                        // regard to case, so " no " gives 0 and "Yes" gives 1.
                                        if (textVal.Trim().ToUpper() == "NO" || textVal.Trim().Equals("否"))
                                        {
                                            textVal = "0";
                                        }
                                        else if (textVal.Trim().ToUpper() == "YES" || textVal.Trim().Equals("是"))
                                        {
                                            textVal = "1";
                                        }
                                    }
                                    // Numbers are not limited to 0 or 1, so "2" stores 2. Text
                                    // that is neither a keyword nor a number throws and gives 0.
                                    pluModel.OpenPrice = Convert.ToInt32(textVal);
                                }
                            }
                            catch
                            {
                                pluModel.OpenPrice = 0;
                            }
                            try
                            {
                                if (param.ByDiscountCol - 1 >= 0)
                                {
                                    //1代表是，0代表否
                                    textVal = dataArr[param.ByDiscountCol - 1] == string.Empty ? "0" : dataArr[param.ByDiscountCol - 1];
                                    if (PLUParameters.sign_discount_enabled)
                                    {
                                        // This follows the same rule as open price: only the
                                        // exact, untrimmed sign gives 1, and an empty field
                                        // compares as "0".
                                        textVal = textVal.Equals(PLUParameters.sign_discount) ? "1" : "0";
                                    }
                                    else
                                    {
                                        if (textVal.Trim().ToUpper() == "NO" || textVal.Trim().Equals("否"))
                                        {
                                            textVal = "0";
                                        }
                                        else if (textVal.Trim().ToUpper() == "YES" || textVal.Trim().Equals("是"))
                                        {
                                            textVal = "1";
                                        }
                                    }
                                    // As with open price, a numeric field such as "2" is stored as
                                    // it is.
                                    pluModel.ByDiscount = Convert.ToInt32(textVal);
                                }
                            }
                            catch
                            {
                                pluModel.ByDiscount = 0;
                            }
                            try
                            {
                                if (param.PLUDescCol - 1 >= 0)
                                {
                                    // Descriptions are kept as they are, with no trim. A missing
                                    // column throws and is set to "".
                                    pluModel.PLUDesc = dataArr[param.PLUDescCol - 1];
                                }
                            }
                            catch
                            {
                                pluModel.PLUDesc = "";
                            }
                            try
                            {
                                if (param.PLUDesc2Col - 1 >= 0)
                                {
                                    pluModel.PLUDesc2 = dataArr[param.PLUDesc2Col - 1];
                                }
                            }
                            catch
                            {
                                pluModel.PLUDesc2 = "";
                            }
                            try
                            {
                                if (param.SecondPriceCol - 1 >= 0)
                                {
                                    // An empty second price becomes 0 and does not throw.
                                    pluModel.SecondPrice = Convert.ToDecimal(dataArr[param.SecondPriceCol - 1] == string.Empty ? "0" : dataArr[param.SecondPriceCol - 1]);
                                }
                            }
                            catch
                            {
                                pluModel.SecondPrice = 0;
                            }
                            try
                            {
                                if (param.PriceRuleCol - 1 >= 0)
                                {
                                    // From here on, each integer field becomes 0 when its text is
                                    // empty, is not a whole number, or lies past the end of the
                                    // line.
                                    pluModel.PriceRule = Convert.ToInt32(dataArr[param.PriceRuleCol - 1]);
                                }
                            }
                            catch
                            {
                                pluModel.PriceRule = 0;
                            }
                            try
                            {
                                if (param.SecondLableNoCol - 1 >= 0)
                                {
                                    pluModel.SecondLabelNo = Convert.ToInt32(dataArr[param.SecondLableNoCol - 1]);
                                }
                            }
                            catch
                            {
                                pluModel.SecondLabelNo = 0;
                            }
                            try
                            {
                                if (param.PackOnPrinCol - 1 >= 0)
                                {
                                    pluModel.PackOnPrint = Convert.ToInt32(dataArr[param.PackOnPrinCol - 1]);
                                }
                            }
                            catch
                            {
                                pluModel.PackOnPrint = 0;
                            }
                            try
                            {
                                if (param.SellByPrintCol - 1 >= 0)
                                {
                                    pluModel.SellByPrint = Convert.ToInt32(dataArr[param.SellByPrintCol - 1]);
                                }
                            }
                            catch
                            {
                                pluModel.SellByPrint = 0;
                            }
                            try
                            {
                                if (param.BestBeforePrintCol - 1 >= 0)
                                {
                                    pluModel.BestBeforePrint = Convert.ToInt32(dataArr[param.BestBeforePrintCol - 1]);
                                }
                            }
                            catch
                            {
                                pluModel.BestBeforePrint = 0;
                            }
                            try
                            {
                                if (param.QtyPerItemCol - 1 >= 0)
                                {
                                    // Quantity per item is parsed as a 64-bit integer.
                                    pluModel.QtyPerItem = Convert.ToInt64(dataArr[param.QtyPerItemCol - 1]);
                                }
                            }
                            catch
                            {
                                pluModel.QtyPerItem = 0;
                            }
                            try
                            {
                                if (param.NFNoCol - 1 >= 0)
                                {
                                    pluModel.NFNo = Convert.ToInt32(dataArr[param.NFNoCol - 1]);
                                }
                            }
                            catch
                            {
                                pluModel.NFNo = 0;
                            }
                            try
                            {
                                if (param.DepartNoCol - 1 >= 0)
                                {
                                    pluModel.DepartNo = Convert.ToInt32(dataArr[param.DepartNoCol - 1]);
                                }
                            }
                            catch
                            {
                                pluModel.DepartNo = 0;
                            }                            
                            // A line is added only after all its fields are read. A field whose
                            // column index is 0 or less keeps its PLUModel default.
                            PLUList.Add(pluModel);
                        }
                        catch
                        {
                        }
                    }
                }
                // True is returned even if the per-line catch dropped every data line.
                return true;
            }
            catch
            {
                // Reaching here means the file could not be opened or read, or the settings cast
                // failed. PLUList is null unless the failure came after the list was created.
                return false;
            }

        }


        /// <summary>
        /// 备份文件，成功返回true，失败返回false
        /// </summary>
        /// <param name="sourceFileName">源文件名（文件全路径）</param>
        /// <param name="destFileName">目的文件名（文件全路径）</param>
        /// <returns></returns>
        public override bool BackupFile(string sourceFileName, string destFileName)
        {
            // The copy is done by the base class, and its result is returned unchanged.
            return base.BackupFile(sourceFileName, destFileName);
        }  

    }
}

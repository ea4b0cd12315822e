/*
 * Carries the settings for reading an Excel workbook on top of the common parse parameters: which
 * sheet to read and how many title rows it holds.
 */
namespace LorreRo.Parse
{
    /// <summary>
    ///  通用excel解析参数
    /// </summary>
    public class GenericExcelParseParam : LorreRo.Base.Parse.ParseParamBase
    {

        /// <summary>
        ///  Excel包含多个sheet，这里是指定第几个sheet开始
        /// </summary>
        protected int _SheetIndex;

        /// <summary>
        /// Excel包含多个Sheet，这里指定第几个sheet
        /// </summary>
        public int SheetIndex
        {
            // Plain pass-through with no range check, so a sheet number the workbook lacks is not
            // caught here.
            get { return _SheetIndex; }
            set { _SheetIndex = value; }
        }

        /// <summary>
        ///  导入的Excel文件中包含标题行。指定标题行的行数
        /// </summary>
        protected int _TitleRow;

        /// <summary>
        /// 导入的Excel文件中包含标题行。指定标题行的行数
        /// </summary>
        public int TitleRow
        {
            get { return _TitleRow; }
            set { _TitleRow = value; }
        }

    }
}

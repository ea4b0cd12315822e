namespace LorreRo.Parse
{
    /// <summary>
    /// 通用csv解析基类
    /// </summary>
    public class GenericCsvParseParam : LorreRo.Base.Parse.ParseParamBase
    {

        /// <summary>
        /// 包含标题行，标题行行数。
        /// </summary>
        protected int _TitleRow;

        /// <summary>
        /// 包含标题行，标题行行数
        /// </summary>
        public int TitleRow
        {
            get { return _TitleRow; }
            set { _TitleRow = value; }
        }

        /// <summary>
        /// 分割符
        /// </summary>
        protected string _Separator;

        /// <summary>
        /// 分割符
        /// </summary>
        public string Separator
        {
            get { return _Separator; }
            set { _Separator = value; }
        }

    }
}

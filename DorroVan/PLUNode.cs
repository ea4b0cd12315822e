namespace DorroVan
{
    /// <summary>
    /// PLU資訊物件定義
    /// </summary>
    public class PLUNode
    {
        /// <summary>
        /// PLU代碼
        /// </summary>
        public string PLUNo = "";
        /// <summary>
        /// PLU名稱
        /// </summary>
        public string PLUName = "";
        /// <summary>
        /// 所屬群組名稱
        /// </summary>
        public string PLUGroup = "";
    }
}

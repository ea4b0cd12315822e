using System.Collections.Generic;

namespace DorroVan
{
    /// <summary>
    /// PLU清單類別物件抽象基礎
    /// </summary>
    public abstract class PLUListBase
    {
        /// <summary>
        /// PLU清單
        /// </summary>
        protected List<PLUNode> PLUList = new List<PLUNode>();

        /// <summary>
        /// PLU清單輔助表
        /// </summary>
        public static SortedDictionary<string, string> PLUGroupList = new SortedDictionary<string, string>();

        /// <summary>
        /// 取得PLU清單
        /// </summary>
        /// <returns>PLU清單</returns>
        public virtual List<PLUNode> LoadPLUList()
        {
            // Returns the stored list itself, not a copy, so callers that add or remove nodes
            // change this object's list.
            return PLUList;
        }
    }
}

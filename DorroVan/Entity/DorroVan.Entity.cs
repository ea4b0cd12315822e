/*
 * Holds plain data types for PLU items, departments and scales, plus an abstract base for PLU
 * lists. LoadPLUList hands back the list kept in the protected PLUList field, and subclasses can
 * fill that field or override the method.
 */
using System.Collections.Generic;

namespace DorroVan.Entity
{
    //PLU预读数据类

    public class PLUNode
    {
        /// <summary>
        /// PLU编码
        /// </summary>
        public string PLUNo = "";

        /// <summary>
        /// PLU名称
        /// </summary>
        public string PLUName = "";

        /// <summary>
        /// PLU组别
        /// </summary>
        public string PLUGroup = "";
    }

    /// <summary>
    /// 部门信息类
    /// </summary>
    public class DepartInfo
    {
        public int DepartNo { get; set; }
        public string DepartName { get; set; }
    }

    /// <summary>
    /// 秤号信息类
    /// </summary>
    public class ScaleInfo
    {

        public int ScaleID { get; set; }
        public int ScaleNo { get; set; }
        public string ScaleName { get; set; }
        public string ScaleIP { get; set; }
        public string ScalePort { get; set; }
        public string ScaleType { get; set; }
        /// <summary>
        /// One scale can carry several departments; this list stays null until something assigns
        /// it.
        /// </summary>
        public List<DepartInfo> DepartNo { get; set; }
        
    }

    #region PLUInfo


    public abstract class PLUListBase
    {
        /// <summary>
        /// Static, so every subclass and instance shares this one map, kept sorted by key.
        /// </summary>
        public static SortedDictionary<string, string> PLUGroupList = new SortedDictionary<string, string>();
        #region 变量与属性

        protected List<PLUNode> PLUList = new List<PLUNode>();

        #endregion

        public virtual List<PLUNode> LoadPLUList()
        {
            // Returns the field's own list rather than a copy, so caller changes show up in
            // PLUList.
            return PLUList;
        }
    }

    #endregion
}

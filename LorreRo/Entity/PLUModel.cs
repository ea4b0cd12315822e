/*
 * Defines the data carried through the import. PLUModel is one PLU record with one property per
 * imported field, and PLUParameters is a static store of three on/off flags with three matching
 * strings. Because PLUParameters is static, its values are shared by all code in the process and
 * last until changed; its flags start false and its strings null. Each PLUModel property has a
 * column property in ParseParamBase, and ParseFile yields a list of these records, which
 * ExportToObject hands to ImportToDB.
 */
namespace LorreRo.Entity
{
    public  static class PLUParameters{

        /// <summary>
        /// Each flag goes with the string of the same stem below, but nothing here links them, so
        /// setting one leaves the other unchanged.
        /// </summary>
        private static bool _sign_byweight_enabled;
        private static bool _sign_changeprice_enabled;
        private static bool _sign_discount_enabled;
                
        public static bool sign_byweight_enabled { get { return _sign_byweight_enabled; } set { _sign_byweight_enabled = value; } }
        public static bool sign_changeprice_enabled { get { return _sign_changeprice_enabled; } set { _sign_changeprice_enabled = value; } }
        public static bool sign_discount_enabled { get { return _sign_discount_enabled; } set { _sign_discount_enabled = value; } }

        public static string sign_byweight { get { return _sign_byweight; } set { _sign_byweight = value; } }
        public static string sign_changeprice { get { return _sign_changeprice; } set { _sign_changeprice = value; } }
        public static string sign_discount { get { return _sign_discount; } set { _sign_discount = value; } }

        
      


        /// <summary>
        /// Declared after the properties that use them, which C# allows; all three start as null.
        /// </summary>
        private static string _sign_byweight ;
        private static string _sign_changeprice ;
        private static string _sign_discount;
    

    }
    //a object for PLU
    public class PLUModel
    {
        /// <summary>
        /// PLUNum, ExtraTextNo and QtyPerItem are long, so they accept values above the int range,
        /// unlike the other whole-number fields.
        /// </summary>
        private long _PLUNum;
        /// <summary>
        /// ArticleNum is text, so leading zeros such as 00123 are kept.
        /// </summary>
        private string _ArticleNum;
        private int _GroupNo;
        /// <summary>
        /// The prices and FixWeight are decimal, so a value such as 1.10 keeps its exact decimal
        /// digits instead of being rounded in binary.
        /// </summary>
        private decimal _UnitPrice;
        private int _TareNo;
        private long _ExtraTextNo;
        private int _LabelNo;
        private int _SellByDays;
        private int _BestBeforeDays;
        private decimal _FixWeight;
        private int _ByCount;        
        private int _OpenPrice;
        private int _ByDiscount;
        private string _PLUDesc;
        private string _PLUDesc2;
        private decimal _SecondPrice;
        private int _PriceRule;
        private int _SecondLabelNo;
        private int _PackOnPrint;
        private int _SellByPrint;
        private int _BestBeforePrint;
        private long _QtyPerItem;
        private int _NFNo;
        private int _DepartNo;
        private int _TaxNo;

        public long PLUNum { set { _PLUNum = value; } get { return _PLUNum; } }
        public string ArticleNum { set { _ArticleNum = value; } get { return _ArticleNum; } }
        public int GroupNo { set { _GroupNo = value; } get { return _GroupNo; } }
        public decimal UnitPrice { set { _UnitPrice = value; } get { return _UnitPrice; } }
        public int TareNo { set { _TareNo = value; } get { return _TareNo; } }
        public long ExtraTextNo { set { _ExtraTextNo = value; } get { return _ExtraTextNo; } }
        public int LabelNo { set { _LabelNo = value; } get { return _LabelNo; } }
        public int SellByDays { set { _SellByDays = value; } get { return _SellByDays; } }
        public int BestBeforeDays { set { _BestBeforeDays = value; } get { return _BestBeforeDays; } }
        public decimal FixWeight { set { _FixWeight = value; } get { return _FixWeight; } }
        public int ByCount { set { _ByCount = value; } get { return _ByCount; } }
        public int OpenPrice { set { _OpenPrice = value; } get { return _OpenPrice; } }
        public int ByDiscount { set { _ByDiscount = value; } get { return _ByDiscount; } }
        public string PLUDesc { set { _PLUDesc = value; } get { return _PLUDesc; } }
        public string PLUDesc2 { set { _PLUDesc2 = value; } get { return _PLUDesc2; } }
        public decimal SecondPrice { set { _SecondPrice = value; } get { return _SecondPrice; } }
        public int PriceRule { set { _PriceRule = value; } get { return _PriceRule; } }
        public int SecondLabelNo { set { _SecondLabelNo = value; } get { return _SecondLabelNo; } }
        public int PackOnPrint { set { _PackOnPrint = value; } get { return _PackOnPrint; } }
        public int SellByPrint { set { _SellByPrint = value; } get { return _SellByPrint; } }
        public int BestBeforePrint { set { _BestBeforePrint = value; } get { return _BestBeforePrint; } }
        public long QtyPerItem { set { _QtyPerItem = value; } get { return _QtyPerItem; } }
        public int NFNo { set { _NFNo = value; } get { return _NFNo; } }
        public int DepartNo { set { _DepartNo = value; } get { return _DepartNo; } }
        public int TaxNo { set { _TaxNo = value; } get { return _TaxNo; } }

    }
}

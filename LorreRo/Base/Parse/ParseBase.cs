/*
 * Holds the shared parts of file parsing: the column position of each PLU field, the input format,
 * a parse hook and a backup copy of the imported file. ParseParamBase carries one column index per
 * PLUModel field, and each index is zero until set. ParseBase's ParseFile yields a null list and
 * reports success. BackupFile copies the source to a backup place chosen from its argument and the
 * BakFolder app setting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Configuration;


namespace LorreRo.Base.Parse
{
    /// <summary>
    /// Input format a parser is set to read; ParseBase stores it but acts on neither value itself.
    /// </summary>
    public enum ParseFileFormat
    {
        Excel,
        CSV
    }

    //1.For parse, new an real ParseXXX
    public class ParseParamBase
    {
        /// <summary>
        /// Column positions in the input file, one per PLUModel property; each holds zero until
        /// assigned.
        /// </summary>
        protected int _PLUNumCol;
        protected int _ArticleNumCol;
        protected int _GroupNoCol;
        protected int _UnitPriceCol;
        protected int _TareNoCol;
        protected int _ExtraTextNoCol;
        protected int _LabelNoCol;
        protected int _SellByDaysCol;
        protected int _BestBeforeDaysCol;
        protected int _FixWeightCol;
        protected int _ByCountCol;
        protected int _OpenPriceCol;
        protected int _ByDiscountCol;
        protected int _PLUDescCol;
        protected int _PLUDesc2Col;
        protected int _SecondPriceCol;
        protected int _PriceRuleCol;
        protected int _SecondLableNoCol;
        protected int _PackOnPrintCol;
        protected int _SellByPrintCol;
        protected int _BestBeforePrintCol;
        protected int _QtyPerItemCol;
        protected int _NFNoCol;
        protected int _DepartNoCol;
        protected int _TaxNoCol;


        public int PLUNumCol { get { return _PLUNumCol; } set { _PLUNumCol = value; } }
        public int ArticleNumCol { get { return _ArticleNumCol; } set { _ArticleNumCol = value; } }
        public int GroupNoCol { get { return _GroupNoCol; } set { _GroupNoCol = value; } }
        public int UnitPriceCol { get { return _UnitPriceCol; } set { _UnitPriceCol = value; } }
        public int TareNoCol { get { return _TareNoCol; } set { _TareNoCol = value; } }
        public int ExtraTextNoCol { get { return _ExtraTextNoCol; } set { _ExtraTextNoCol = value; } }
        public int LabelNoCol { get { return _LabelNoCol; } set { _LabelNoCol = value; } }
        public int SellByDaysCol { get { return _SellByDaysCol; } set { _SellByDaysCol = value; } }
        public int BestBeforeDaysCol { get { return _BestBeforeDaysCol; } set { _BestBeforeDaysCol = value; } }
        public int FixWeightCol { get { return _FixWeightCol; } set { _FixWeightCol = value; } }
        public int ByCountCol { get { return _ByCountCol; } set { _ByCountCol = value; } }
        public int OpenPriceCol { get { return _OpenPriceCol; } set { _OpenPriceCol = value; } }
        public int ByDiscountCol { get { return _ByDiscountCol; } set { _ByDiscountCol = value; } }
        public int PLUDescCol { get { return _PLUDescCol; } set { _PLUDescCol = value; } }
        public int PLUDesc2Col { get { return _PLUDesc2Col; } set { _PLUDesc2Col = value; } }
        public int SecondPriceCol { get { return _SecondPriceCol; } set { _SecondPriceCol = value; } }
        public int PriceRuleCol { get { return _PriceRuleCol; } set { _PriceRuleCol = value; } }
        public int SecondLableNoCol { get { return _SecondLableNoCol; } set { _SecondLableNoCol = value; } }
        /// <summary>
        /// The property is PackOnPrinCol while its field is _PackOnPrintCol, so code setting this
        /// column must use the shorter property name.
        /// </summary>
        public int PackOnPrinCol { get { return _PackOnPrintCol; } set { _PackOnPrintCol = value; } }
        public int SellByPrintCol { get { return _SellByPrintCol; } set { _SellByPrintCol = value; } }
        public int BestBeforePrintCol { get { return _BestBeforePrintCol; } set { _BestBeforePrintCol = value; } }
        public int QtyPerItemCol { get { return _QtyPerItemCol; } set { _QtyPerItemCol = value; } }
        public int NFNoCol { get { return _NFNoCol; } set { _NFNoCol = value; } }
        public int DepartNoCol { get { return _DepartNoCol; } set { _DepartNoCol = value; } }
        public int TaxNoCol { get { return _TaxNoCol; } set { _TaxNoCol = value; } }

    }
    public abstract class ParseBase
    {

        //for InpuntFile
        protected ParseFileFormat _ImportFileFormat;
        public ParseFileFormat ImportFileFormat { get { return _ImportFileFormat; } set { _ImportFileFormat = value; } }

       
        
       

        /// <summary>
        /// The base version yields a null list with a true result, so a caller must check the list
        /// for null, not only the return value.
        /// </summary>
        public virtual bool ParseFile(string destFileName, out List<LorreRo.Entity.PLUModel> PLUList, string xmlfilename) { PLUList = null; return true; }

        /// <summary>
        /// Copies the source with overwrite and returns true. It returns false when the source is
        /// missing or the copy throws. The destination depends on destFileName, as traced below.
        /// </summary>
        public virtual bool BackupFile(string sourceFileName, string destFileName)
        {
            if (! System.IO.File.Exists(sourceFileName)) return false;

            try
            {
                // With no destination, the copy goes to an ImportBak folder beside the running
                // program and keeps the source's file name; for example, C:\in\plu.csv becomes
                // <program folder>\ImportBak\plu.csv. The folder is not created here, so if it is
                // absent File.Copy throws and false is returned.
                if (string.IsNullOrEmpty(destFileName))
                {
                    string toFile = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + @"\ImportBak\" + Path.GetFileName(sourceFileName);
                    System.IO.File.Copy(sourceFileName, toFile, true);
                    return true;
                }
                else
                {
                    // A bare file name with no folder goes into the BakFolder app setting when
                    // that is set: BakFolder D:\Bak and plu_1.csv give D:\Bak\plu_1.csv. Otherwise
                    // the file goes into ImportBak beside the program.
                    if (string.IsNullOrEmpty(Path.GetDirectoryName(destFileName)))
                    {
                         String exportBakFolder = ConfigurationManager.AppSettings["BakFolder"];
                         string toFile;
                         if (String.IsNullOrEmpty(exportBakFolder))
                         {
                             toFile = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + @"\ImportBak\" + destFileName;
                         }
                         else
                         {
                             toFile = exportBakFolder + @"\" + destFileName ;
                         }
                        System.IO.File.Copy(sourceFileName, toFile, true);
                        return true;

                    }
                    else
                    {
                        // A name with a folder part is used as the full destination path.
                        System.IO.File.Copy(sourceFileName, destFileName, true);
                        return true;
                    }

                }
            }
            catch
            {
                return false ;
            }
        }

       
    }
}

/*
 * Writes a list of PLU records into the table bpro_plu_data_rec1a of a Jet (Access) database file
 * that sits under the entry program's folder. ImportToDB takes one connection from
 * GetDbConnection, whose connection string comes from GetConnection, and opens one transaction on
 * it. For each record, IsExists asks inside that same transaction whether a row with the record's
 * plu_nr and iPluGrpCode is present, and the record is then updated or inserted. All rows are
 * committed together, or on any error all are rolled back and false is returned.
 */
using BrasaLor;
using LorreRo.Base.DAL;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using LorreRo.Entity;

namespace LorreRo.Base.DAL
{
    /// <summary>
    /// Holds no state; every call builds its own connection, so one instance can serve any number
    /// of imports.
    /// </summary>
    public class OleDbDAL : IDAL
    {
        /// <summary>
        /// 获取连接字符串
        /// </summary>
        private string GetConnection()
        {
            // Both paths are built from the folder of the entry assembly rather than the current
            // directory, so the config file and database are found however the program is started;
            // the backslash joins make these Windows paths.
            string configFilePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\Config\\Config.ini"; //获取配置文件
            string strConn = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=";
            strConn += Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\Database\\data.mdb;";
            // The password part is the value Utility.ReadIniData returns for the SystemSetting
            // section, Password key, of Config\Config.ini; it is read again each time a connection
            // string is built.
            strConn += "Password=" + Utility.ReadIniData("SystemSetting", "Password", "0000", configFilePath);

            return strConn;
        }

        /// <summary>
        /// 获取Access数据库的连接
        /// </summary>
        private OleDbConnection GetDbConnection()
        {
            // Returns a new, unopened connection on each call; the caller owns it and must dispose
            // it, as ImportToDB does with using.
            return new OleDbConnection(GetConnection());
        }

        /// <summary>
        /// 判断是否存在
        /// </summary>
        private bool IsExists(PLUModel plu, OleDbConnection conn, OleDbTransaction trans = null)
        {
            // A null connection, like any error below, is reported as "not present", which makes
            // ImportToDB insert rather than update.
            if (conn != null)
            {
                try
                {
                    // The connection is opened only if it is closed, and it is left open because
                    // the caller goes on to write with it.
                    if (conn.State == System.Data.ConnectionState.Closed)
                    {
                        conn.Open();
                    }

                    OleDbCommand cmd = new OleDbCommand();
                    cmd.Connection = conn;
                    // The command must carry the caller's transaction: once the connection has a
                    // pending transaction, OLE DB refuses to run a command without it, and that
                    // exception would be swallowed below as false. Running inside the transaction
                    // also lets the query see rows inserted earlier in the same import.
                    cmd.Transaction = trans;
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.CommandText = "select count(1) from bpro_plu_data_rec1a where plu_nr = :plu_nr and iPluGrpCode = :iPluGrpCode";
                    // OleDbCommand binds parameters by position, not by name, so the values must
                    // be added in the order their placeholders appear in the text.
                    cmd.Parameters.AddWithValue("plu_nr", plu.PLUNum);
                    cmd.Parameters.AddWithValue("iPluGrpCode", plu.GroupNo);
                    int count = Convert.ToInt32(cmd.ExecuteScalar());
                    // Any count of one or more means present; for example, two matching rows give
                    // 2 and true, and the later update then changes both.
                    if (count <= 0)
                    {
                        return false;
                    }

                    return true;
                }
                catch
                {
                    // A failed query counts as not present.
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// 数据导入到数据库
        /// </summary>
        /// <param name="PLUList"></param>
        public bool ImportToDB(List<PLUModel> PLUList)
        {

            // An empty list returns true without opening the database.
            if (PLUList.Count > 0)
            {
                // This is declared outside the try so the catch block can reach it. The catch runs
                // inside the using block, so the rollback comes before the connection is disposed.
                OleDbTransaction oleTrans = null;
                // One connection and one transaction serve the whole list, so the import is all or
                // nothing.
                using (OleDbConnection conn = GetDbConnection())
                {
                    try
                    {
                        conn.Open();

                        //开始事务
                        oleTrans = conn.BeginTransaction();

                        // A single command is reused for every row; only its text and parameters
                        // change per row.
                        OleDbCommand cmd = new OleDbCommand();
                        cmd.Transaction = oleTrans;
                        cmd.Connection = conn;
                        cmd.CommandType = System.Data.CommandType.Text;
                        StringBuilder updateSql, insertSql;
                        foreach (PLUModel plu in PLUList)
                        {
                            // The check runs in the same transaction, so a key listed twice is
                            // inserted the first time and updated the second: with PLU 5 in group
                            // 1 appearing twice, the second entry's values are what remain.
                            if (IsExists(plu, conn, oleTrans))
                            {
                                updateSql = new StringBuilder();
                                updateSql.Append("update bpro_plu_data_rec1a set ");
                                updateSql.Append("EAN_Nr = :EAN_Nr,");
                                updateSql.Append("Art_Bez = :Art_Bez,");
                                updateSql.Append("Art_Bez2 = :Art_Bez2,");
                                updateSql.Append("Wgr = :Wgr,");
                                updateSql.Append("VK_Preis = :VK_Preis,");
                                updateSql.Append("VK_Preis2 = :VK_Preis2,");
                                updateSql.Append("PriceRuleNr = :PriceRuleNr,");
                                updateSql.Append("Stueck = :Stueck,");
                                updateSql.Append("Tara_Nr = :Tara_Nr,");
                                updateSql.Append("ByCounts = :ByCounts,");
                                updateSql.Append("Fest_Gew = :Fest_Gew,");
                                updateSql.Append("Label_Nr = :Label_Nr,");
                                updateSql.Append("Label_Nr2 = :Label_Nr2,");
                                updateSql.Append("Halt_Dat_Offset = :Halt_Dat_Offset,");
                                updateSql.Append("Verk_Dat_Offset = :Verk_Dat_Offset,");
                                updateSql.Append("PackOnPrintFlag = :PackOnPrintFlag,");
                                updateSql.Append("SellByPrintFlag = :SellByPrintFlag,");
                                updateSql.Append("BestBeforeFlag = :BestBeforeFlag,");
                                updateSql.Append("PriceOpenFlag = :PriceOpenFlag,");
                                updateSql.Append("DiscountFlag = :DiscountFlag,");
                                updateSql.Append("Extra_Text_Nr = :Extra_Text_Nr,");
                                updateSql.Append("NF_Nr = :NF_Nr,");
                                updateSql.Append("DepartmentNO = :DepartmentNO,");
                                updateSql.Append("MWST_Nr = :MWST_Nr ");
                                // The key columns come last here, as they do at the end of the
                                // insert lists, so update and insert take the parameters in one
                                // shared order.
                                updateSql.Append("where plu_nr = :plu_nr and ");
                                updateSql.Append("iPluGrpCode = :iPluGrpCode");
                                cmd.CommandText = updateSql.ToString();
                            }
                            else
                            {
                                insertSql = new StringBuilder();
                                insertSql.Append("insert into bpro_plu_data_rec1a(");
                                insertSql.Append("EAN_Nr,");
                                insertSql.Append("Art_Bez,");
                                insertSql.Append("Art_Bez2,");
                                insertSql.Append("Wgr,");
                                insertSql.Append("VK_Preis,");
                                insertSql.Append("VK_Preis2,");
                                insertSql.Append("PriceRuleNr,");
                                insertSql.Append("Stueck,");
                                insertSql.Append("Tara_Nr,");
                                insertSql.Append("ByCounts,");
                                insertSql.Append("Fest_Gew,");
                                insertSql.Append("Label_Nr,");
                                insertSql.Append("Label_Nr2,");
                                insertSql.Append("Halt_Dat_Offset,");
                                insertSql.Append("Verk_Dat_Offset,");
                                insertSql.Append("PackOnPrintFlag,");
                                insertSql.Append("SellByPrintFlag,");
                                insertSql.Append("BestBeforeFlag,");
                                insertSql.Append("PriceOpenFlag,");
                                insertSql.Append("DiscountFlag,");
                                insertSql.Append("Extra_Text_Nr,");
                                insertSql.Append("NF_Nr,");
                                insertSql.Append("DepartmentNO,");
                                insertSql.Append("MWST_Nr,");
                                insertSql.Append("plu_nr,");
                                insertSql.Append("iPluGrpCode) ");
                                insertSql.Append("values(");
                                insertSql.Append(":EAN_Nr,");
                                insertSql.Append(":Art_Bez,");
                                insertSql.Append(":Art_Bez2,");
                                insertSql.Append(":Wgr,");
                                insertSql.Append(":VK_Preis,");
                                insertSql.Append(":VK_Preis2,");
                                insertSql.Append(":PriceRuleNr,");
                                insertSql.Append(":Stueck,");
                                insertSql.Append(":Tara_Nr,");
                                insertSql.Append(":ByCounts,");
                                insertSql.Append(":Fest_Gew,");
                                insertSql.Append(":Label_Nr,");
                                insertSql.Append(":Label_Nr2,");
                                insertSql.Append(":Halt_Dat_Offset,");
                                insertSql.Append(":Verk_Dat_Offset,");
                                insertSql.Append(":PackOnPrintFlag,");
                                insertSql.Append(":SellByPrintFlag,");
                                insertSql.Append(":BestBeforeFlag,");
                                insertSql.Append(":PriceOpenFlag,");
                                insertSql.Append(":DiscountFlag,");
                                insertSql.Append(":Extra_Text_Nr,");
                                insertSql.Append(":NF_Nr,");
                                insertSql.Append(":DepartmentNO,");
                                insertSql.Append(":MWST_Nr,");
                                insertSql.Append(":plu_nr,");
                                insertSql.Append(":iPluGrpCode)");
                                cmd.CommandText = insertSql.ToString();
                            }

                            // Clearing is required because AddWithValue appends: without it the
                            // second row would carry 52 parameters, and positional binding would
                            // pick up the first row's values.
                            cmd.Parameters.Clear();
                            cmd.Parameters.AddWithValue("EAN_Nr", plu.ArticleNum);
                            cmd.Parameters.AddWithValue("Art_Bez", plu.PLUDesc);
                            cmd.Parameters.AddWithValue("Art_Bez2", plu.PLUDesc2);
                            // GroupNo fills both Wgr here and, at the end, iPluGrpCode.
                            cmd.Parameters.AddWithValue("Wgr", plu.GroupNo);
                            cmd.Parameters.AddWithValue("VK_Preis", plu.UnitPrice);
                            cmd.Parameters.AddWithValue("VK_Preis2", plu.SecondPrice);
                            cmd.Parameters.AddWithValue("PriceRuleNr", plu.PriceRule);
                            cmd.Parameters.AddWithValue("Stueck", plu.ByCount);
                            cmd.Parameters.AddWithValue("Tara_Nr", plu.TareNo);
                            cmd.Parameters.AddWithValue("ByCounts", plu.QtyPerItem);
                            cmd.Parameters.AddWithValue("Fest_Gew", plu.FixWeight);
                            cmd.Parameters.AddWithValue("Label_Nr", plu.LabelNo);
                            cmd.Parameters.AddWithValue("Label_Nr2", plu.SecondLabelNo);
                            cmd.Parameters.AddWithValue("Halt_Dat_Offset", plu.SellByDays);
                            cmd.Parameters.AddWithValue("Verk_Dat_Offset", plu.BestBeforeDays);
                            cmd.Parameters.AddWithValue("PackOnPrintFlag", plu.PackOnPrint);
                            cmd.Parameters.AddWithValue("SellByPrintFlag", plu.SellByPrint);
                            cmd.Parameters.AddWithValue("BestBeforeFlag", plu.BestBeforePrint);
                            cmd.Parameters.AddWithValue("PriceOpenFlag", plu.OpenPrice);
                            cmd.Parameters.AddWithValue("DiscountFlag", plu.ByDiscount);
                            cmd.Parameters.AddWithValue("Extra_Text_Nr", plu.ExtraTextNo);
                            cmd.Parameters.AddWithValue("NF_Nr", plu.NFNo);
                            cmd.Parameters.AddWithValue("DepartmentNO", plu.DepartNo);
                            cmd.Parameters.AddWithValue("MWST_Nr", plu.TaxNo);
                            cmd.Parameters.AddWithValue("plu_nr", plu.PLUNum);
                            cmd.Parameters.AddWithValue("iPluGrpCode", plu.GroupNo);
                            cmd.ExecuteNonQuery();
                        }
                        // Commit is reached only after every row succeeded; cmd.Transaction is the
                        // same object as oleTrans.
                        cmd.Transaction.Commit();
                        conn.Close();
                    }
                    catch
                    {
                        // oleTrans is still null if Open or BeginTransaction failed, leaving
                        // nothing to roll back. Otherwise the rollback undoes every row of this
                        // call; if the third of three rows fails, the first two are undone too.
                        if (oleTrans != null)
                        {
                            oleTrans.Rollback();
                        }
                        return false;
                    }
                }
            }

            // Reached for an empty list or after a successful commit.
            return true;
        }
    }
}

/*
 * Sends parsed PLU records to the database class named in configuration and reports success as a
 * boolean.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using LorreRo.Base.DAL;
using LorreRo.Entity;

namespace LorreRo.Base.Output
{
    public class OutputToDB : OutputBase
    {
        public override bool ExportToObject(ref List<PLUModel> PLUList)
        {
            //export dataset to DB
            IDAL dal = DALFactory.CreateInstance();
            // False when the factory could not create that class, so ImportToDB is never called on
            // null.
            return dal != null && dal.ImportToDB(PLUList);
        }
    }

}

using System.Collections.Generic;
using System.Reflection;
using System.Configuration;
using LorreRo.Entity;

namespace LorreRo.Base.DAL
{
    public interface IDAL
    {
        bool ImportToDB(List<PLUModel> PLUList);
    }
    public sealed class DALFactory
    {        
        /// <summary>
        /// Read once when the type is first used. Later changes to TypeName in the configuration
        /// are not picked up while the process runs.
        /// </summary>
        private static readonly string typeName = string.Format("LorreRo.Base.DAL.{0}", ConfigurationManager.AppSettings["TypeName"]);
        /// <summary>
        /// Loads the named class from the LorreRo assembly. Returns null when loading fails, the
        /// class is not found, or the class does not implement IDAL.
        /// </summary>
        public static IDAL CreateInstance()
        {
            
            try
            {
                return (IDAL)Assembly.Load("LorreRo").CreateInstance(typeName);
            }
            catch
            {
                return null;
            }
        }
    }
}

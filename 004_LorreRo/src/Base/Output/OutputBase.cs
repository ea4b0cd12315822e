using System.Collections.Generic;
using LorreRo.Entity;


namespace LorreRo.Base.Output
{
    //2.For Output, new an real XXXOutput
    public abstract class OutputBase
    {

        //for outfile
        protected string _DestFileName;
        public string DestFileName { get { return _DestFileName; } set { this._DestFileName = value; } }


        /// <summary>
        /// Default keeps the list unchanged and reports success.
        /// </summary>
        public virtual bool ExportToObject(ref List<PLUModel> PLUList) 
        { 
            //Export dataset to object
            return true; 
        }


    }

}

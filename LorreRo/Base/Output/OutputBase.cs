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

        /// <summary>
        /// A text field of a comma-separated line: quoted, with its quotes doubled, when it holds a
        /// comma, a quote or a line break, so the line keeps its fields.
        /// </summary>
        protected static string CsvField(string text)
        {
            if (text == null || text.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0)
            {
                return text;
            }
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }


    }

}

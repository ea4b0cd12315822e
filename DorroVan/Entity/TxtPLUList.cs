using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DorroVan.Entity
{
    /// <summary>
    /// 从文本文件读取PLU清单，每行一个PLU：PLUNo,PLUName,PLUGroup
    /// </summary>
    public class TxtPLUList : PLUListBase
    {
        private string _FileName;

        public TxtPLUList(string FileName)
        {
            _FileName = FileName;
        }

        public override List<PLUNode> LoadPLUList()
        {
            PLUList.Clear();
            foreach (string line in File.ReadAllLines(_FileName, Encoding.Default))
            {
                string[] dataArr = line.Split(',');
                if (dataArr.Length < 3)
                {
                    continue;
                }
                PLUNode node = new PLUNode();
                node.PLUNo = dataArr[0];
                node.PLUName = dataArr[1];
                node.PLUGroup = dataArr[2];
                PLUList.Add(node);
            }
            return PLUList;
        }
    }
}

using System;
using System.Windows.Forms;

namespace DorroVan
{
    static class Program
    {
        /// <summary>
        /// 程序入口：第一个参数为PLU清单文件
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new PresetKeyForm(args[0]));
        }
    }
}

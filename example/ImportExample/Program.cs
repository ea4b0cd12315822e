using System;
using System.Collections.Generic;
using System.IO;
using BrasaLor;
using LorreRo.Base.Fetch;
using LorreRo.Base.Output;
using LorreRo.Base.Parse;
using LorreRo.Entity;
using LorreRo.Parse;

namespace ImportExample
{
    /// <summary>
    /// 导入示例：取得PLU文件，解析，导入秤的数据库，备份
    /// 参数：PLU文件，解析参数文件
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            string pluFileName = Path.GetFullPath(args[0]);
            string xmlFileName = Path.GetFullPath(args[1]);

            //1.取得文件
            Console.WriteLine(Mul_Utitly.GetPrompt("Str_GetFile"));
            FileFetch fetch = new LocalFileFetch();
            if (!fetch.GetDestFile(pluFileName, pluFileName + ".tmp"))
            {
                Console.WriteLine(Mul_Utitly.GetPrompt("Str_GetFileErr"));
                return 1;
            }
            Console.WriteLine(Mul_Utitly.GetPrompt("Str_GotFile"));

            //2.解析文件
            Console.WriteLine(Mul_Utitly.GetPrompt("Str_ParseFile"));
            string extension = Path.GetExtension(pluFileName).ToLower();
            ParseBase parse = new GenericParse(extension == ".xls" || extension == ".xlsx" ? ParseFileFormat.Excel : ParseFileFormat.CSV);
            List<PLUModel> PLUList;
            if (!parse.ParseFile(fetch.DestinationFile, out PLUList, xmlFileName))
            {
                Console.WriteLine(Mul_Utitly.GetPrompt("Str_ParseFileErr"));
                return 1;
            }
            Console.WriteLine(Mul_Utitly.GetPrompt("Str_ParseFileOK"));

            //3.导入数据库
            Console.WriteLine(Mul_Utitly.GetPrompt("Str_ParseResult"));
            OutputBase output = new OutputToDB();
            if (!output.ExportToObject(ref PLUList))
            {
                Console.WriteLine(Mul_Utitly.GetPrompt("Str_ParseResultErr"));
                return 1;
            }
            Console.WriteLine(Mul_Utitly.GetPrompt("Str_ParseResultOK"));

            //4.备份
            Console.WriteLine(Mul_Utitly.GetPrompt("Str_Bak"));
            parse.BackupFile(pluFileName, null);
            Console.WriteLine(Mul_Utitly.GetPrompt("Str_Over"));
            return 0;
        }
    }
}

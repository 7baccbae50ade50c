/*
 * Reads comma-separated tables from a Databases folder and turns each data row into an object of a
 * type the caller chooses. The first line of a file is a header of name:type pairs. Each later
 * line is split on commas, and ConvertDataType converts each cell using its column's type. The
 * resulting name-to-value map goes to LoadDta, which copies matching values into the public fields
 * of a new instance. LoadDataDic keys the results by one named column, while LoadDataList appends
 * them in file order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using MyTool.Tools;
using UnityEngine;

namespace MyTool.UnityComponents
{
    /// <summary>
    /// 资源加载管理类
    /// </summary>
    public static class LodMgr
    {
        /// <summary>
        /// csv文件路径
        /// </summary>
        private static string filePath =Directory.GetParent(Application.dataPath).Parent.FullName+"/Databases/";
        /// <summary>
        /// 获取entity对象
        /// </summary>
        /// <param name="_csvName"></param>
        /// <returns></returns>
        public static object GetCsvEntityClass(string _csvName)
        {
            // Type.GetType resolves a bare name only for types in the calling assembly or
            // mscorlib; other types need an assembly-qualified name. An unresolved name gives
            // null, and CreateInstance then throws.
            Type type = Type.GetType(_csvName);
            return Activator.CreateInstance(type);

        }

        /// <summary>
        /// 加载表格数据为字典
        /// </summary>
        /// <typeparam name="K"></typeparam>
        /// <typeparam name="V"></typeparam>
        /// <param name="_dic">传入一个需要存储数据的字典</param>
        /// <param name="_key">制定表格的主键，用于存储字典的key （索引为主键里面的数据）</param>
        /// <param name="_csvName">读取数据的表名</param>
        public static void LoadDataDic<K,V>(Dictionary<K, V> _dic,string _key, string _csvName) 
        {

            #region 读取csv 文件并存储
            // filePath is two levels above Application.dataPath, so a project at D:/Game with
            // _csvName "Item" reads D:/Databases/Item.csv.
            string csvFile = filePath + _csvName + ".csv";
            // The encoding comes from CSVTool for this file path and is handed to the
            // StreamReader, so the header and cells are decoded with it.
            Encoding code = CSVTool.GetType(csvFile);

            //创建文件流
            using FileStream fileStream = new FileStream(csvFile, FileMode.Open, FileAccess.Read);

            //创建读取流
           
            using StreamReader sr = new StreamReader(fileStream, code);
            //读取str
            string str = "";
            //读取的当前字段
            string[] currentLineField = null;
            //读取字段信息
            string[] fieldInformation = null;
            //字段数量
            int fieldCounts = 0;
            
            //读取第一行，判断是否为第一行
            bool isFirstLine = true;
            //储存字段类型
            List<string> varType = new List<string>();
            List<string> varName = new List<string>();
            Dictionary<string, object> nameValue = new Dictionary<string, object>();
            while ((str = sr.ReadLine()) != null)
            {
                if (isFirstLine)
                {
                    // A header such as "id:int,name:string" yields varName [id, name] and varType
                    // [int, string]. Its column count fixes how many cells are read from every
                    // later row.
                    fieldInformation = str.Split(',');
                    isFirstLine = false;
                    fieldCounts = fieldInformation.Length;
                    for (int i = 0; i < fieldCounts; i++)
                    {
                        string[] informationTemp = fieldInformation[i].Split(':');
                        // Each header cell must contain a colon, otherwise index 1 is out of range
                        // and loading stops with an exception.
                        string type = informationTemp[1];
                        string name = informationTemp[0];
                        varName.Add(name);
                        varType.Add(type);
                    }
                    continue;
                }

                object _k = null;
                currentLineField = str.Split(',');
                // One map is reused for all rows. Clearing it keeps Add from throwing on names
                // already present from the previous row, and LoadDta copies the values out before
                // the next row.
                nameValue.Clear();
                for (int i = 0; i < fieldCounts; i++)
                {
                    // A row with fewer cells than the header throws here, including a blank line.
                    // Cells beyond the header's count are ignored.
                    object value = ConvertDataType(varType[i], currentLineField[i]);
                    // The key is the converted value, not the raw text. For the row "3,Sword" with
                    // _key "id", _k becomes the boxed int 3.
                    if (varName[i] == _key)
                    {
                        _k = value;
                    }
                    nameValue.Add(varName[i], value);

                }

                // This runs once for every row and writes each key to the log.
                Debug.Log(_k);
                V v = LoadDta<V>(nameValue);
                // The unboxing cast needs K to match the column's converted type exactly, so an
                // int column needs K = int, not long. A repeated key makes Dictionary.Add throw.
                // If no column is named _key, _k stays null.
                _dic.Add((K)_k, v);

            }
            // The using declarations above also close the file when parsing throws.
            sr.Close();
            fileStream.Close();
            #endregion

        }
        /// <summary>
        /// 加载表格数据为List
        /// </summary>
        /// <typeparam name="V"></typeparam>
        /// <param name="_list"></param>
        /// <param name="_csvName"></param>
        public static void LoadDataList<V>(List<V> _list, string _csvName)
        {
            #region 读取csv 文件并存储

            string csvFile = filePath + _csvName + ".csv";
            Encoding code = CSVTool.GetType(csvFile);
            //创建文件流
            using FileStream fileStream = new FileStream(csvFile, FileMode.Open, FileAccess.Read);

            //创建读取流
            
            using StreamReader sr = new StreamReader(fileStream, code);

            //读取str
            string str = "";
            //读取的当前字段
            string[] currentLineField = null;
            //读取字段信息
            string[] fieldInformation = null;
            //字段数量
            int fieldCounts = 0;

            //读取第一行，判断是否为第一行
            bool isFirstLine = true;
            //储存字段类型
            List<string> varType = new List<string>();
            List<string> varName = new List<string>();
            Dictionary<string, object> nameValue = new Dictionary<string, object>();
            while ((str = sr.ReadLine()) != null)
            {
                if (isFirstLine)
                {
                    fieldInformation = str.Split(',');
                    isFirstLine = false;
                    fieldCounts = fieldInformation.Length;
                    for (int i = 0; i < fieldCounts; i++)
                    {
                        string[] informationTemp = fieldInformation[i].Split(':');
                        string type = informationTemp[1];
                        string name = informationTemp[0];
                        varName.Add(name);
                        varType.Add(type);
                    }
                    continue;
                }

                currentLineField = str.Split(',');
                nameValue.Clear();
                for (int i = 0; i < fieldCounts; i++)
                {
                    object value = ConvertDataType(varType[i], currentLineField[i]);
                    nameValue.Add(varName[i], value);
                }
                V v= LoadDta<V>(nameValue);

            // Rows are appended in file order with no key, so duplicates are kept.
            _list.Add(v);
            }
            sr.Close();
            fileStream.Close();

            #endregion
        }
        /// <summary>
        /// 根据变量名加载对象
        /// </summary>
        /// <typeparam name="V"></typeparam>
        /// <param name="nameValue"></param>
        /// <returns></returns>
        public static V LoadDta<V>(Dictionary<string, object> nameValue)
        {
            // V needs a public parameterless constructor; a struct is boxed once, so every field is
            // set on the same box.
            object v = Activator.CreateInstance<V>();

            // GetFields returns only public fields; properties are not filled, and fields with no
            // matching column keep their default values.
            foreach (var item in typeof(V).GetFields())
            {
                if (nameValue.TryGetValue(item.Name, out var s))
                {
                    Type type = s.GetType();
                    // Types must match exactly: an int column does not fill a long or float field,
                    // and such a field is left unchanged rather than converted.
                    if (type == item.FieldType)
                    {
                        item.SetValue(v, s);
                    }
                }
            }
            return (V)v;
        }
        /// <summary>
        /// 类型转换
        /// </summary>
        /// <param name="type"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static object ConvertDataType(string type, string value)
        {
            object objData = null;

            // The type names are matched case-sensitively. Any name not listed here, such as
            // "float" or "Int", leaves objData null.
            switch (type)
            {
                case "string":
                    objData = value;
                    break;
                case "int":
                    objData = Convert.ToInt32(value);
                    break;
                case "long":
                    objData = Convert.ToInt64(value);
                    break;
                case "double":
                    objData = Convert.ToDouble(value);
                    break;
                case "bool":
                    objData = Convert.ToBoolean(value);
                    break;
                case "short":
                    objData = Convert.ToInt16(value);
                    break;
                case "byte":
                    objData = Convert.ToByte(value);
                    break;
                case "ushort":
                    objData = Convert.ToUInt16(value);
                    break;

            }

            return objData;
        }
    }
}

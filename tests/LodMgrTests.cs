/*
 * Tests LodMgr's table loading on CSV files written to a temporary folder. The constructor points
 * Application.dataPath at root/Game/Assets, so the Databases folder sits under root. Each test
 * writes a table whose header gives each column as name:type, then calls a loader and checks the
 * objects that come back. The tests share the folder and the static data path, and some of them
 * rewrite the same file name.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using MyTool.UnityComponents;
using UnityEngine;
using Xunit;

namespace MyTool.Tests
{
    public class LodMgrTests
    {
        /// <summary>
        /// Has one field for each column type the tests convert: int, string, long, double, bool,
        /// short, byte and ushort.
        /// </summary>
        public class Item { public int id; public string name; public long big; public double rate; public bool on; public short s; public byte b; public ushort u; }
        /// <summary>
        /// A struct, which checks that rows of a value type come back with their fields set.
        /// </summary>
        public struct Row { public int id; public string name; }

        static readonly string root = Path.Combine(Path.GetTempPath(), "MyTool.Tests");

        public LodMgrTests()
        {
            // LodMgr reads the data path once, two levels below the Databases folder's parent.
            Application.dataPath = Path.Combine(root, "Game", "Assets");
            Directory.CreateDirectory(Path.Combine(root, "Databases"));
        }

        /// <summary>
        /// File.WriteAllText writes the byte-order mark of the given encoding, so each test chooses
        /// how the loader must detect the text.
        /// </summary>
        static void Write(string name, string text, Encoding encoding)
        {
            File.WriteAllText(Path.Combine(root, "Databases", name + ".csv"), text, encoding);
        }

        [Fact]
        public void LoadDataDic_converts_every_column_type_and_keys_by_the_key_column()
        {
            // Each value is picked to need its own type. 9000000000 is above int.MaxValue
            // (2147483647), 200 is above sbyte's limit but fits a byte, 65000 is above short's
            // 32767 but fits a ushort, and -3 checks a signed short.
            Write("Items", "id:int,name:string,big:long,rate:double,on:bool,s:short,b:byte,u:ushort\n"
                + "7,Sword,9000000000,1.5,true,-3,200,65000\n8,Shield,1,0.25,false,4,5,6\n", Encoding.UTF8);
            var dic = new Dictionary<int, Item>();
            LodMgr.LoadDataDic(dic, "id", "Items");

            Assert.Equal(new[] { 7, 8 }, dic.Keys);
            Item sword = dic[7];
            Assert.Equal(("Sword", 9000000000L, 1.5, true), (sword.name, sword.big, sword.rate, sword.on));
            // The casts let all three values compare as ints in one tuple.
            Assert.Equal((-3, 200, 65000), ((int)sword.s, (int)sword.b, (int)sword.u));
            Assert.Equal("Shield", dic[8].name);
        }

        [Fact]
        public void LoadDataList_fills_the_fields_of_a_struct()
        {
            Write("Rows", "id:int,name:string\n1,a\n2,b\n", Encoding.UTF8);
            var list = new List<Row>();
            LodMgr.LoadDataList(list, "Rows");

            Assert.Equal(new[] { new Row { id = 1, name = "a" }, new Row { id = 2, name = "b" } }, list);
        }

        [Fact]
        public void A_utf16_table_reads_back_its_text()
        {
            // Encoding.Unicode writes the FF FE mark, which CSVTool.GetType maps to UTF-16
            // little-endian text.
            Write("Utf16", "id:int,name:string\n1,宝剑\n", Encoding.Unicode);
            var list = new List<Row>();
            LodMgr.LoadDataList(list, "Utf16");

            Assert.Equal("宝剑", Assert.Single(list).name);
        }

        [Fact]
        public void A_header_alone_adds_nothing_and_an_unknown_key_throws()
        {
            Write("Empty", "id:int,name:string\n", Encoding.UTF8);
            var dic = new Dictionary<int, Row>();
            LodMgr.LoadDataDic(dic, "id", "Empty");
            Assert.Empty(dic);

            Write("Rows", "id:int,name:string\n1,a\n", Encoding.UTF8);
            // A key column that is not in the header is expected to throw NullReferenceException.
            Assert.Throws<System.NullReferenceException>(() => LodMgr.LoadDataDic(dic, "code", "Rows"));
        }

        [Fact]
        public void A_table_with_a_short_row_throws_and_is_closed()
        {
            // The row gives one value for two columns, and both loaders are expected to throw
            // IndexOutOfRangeException.
            Write("Short", "id:int,name:string\n1\n", Encoding.UTF8);
            string file = Path.Combine(root, "Databases", "Short.csv");
            Assert.Throws<System.IndexOutOfRangeException>(() => LodMgr.LoadDataDic(new Dictionary<int, Row>(), "id", "Short"));
            // An open with FileShare.None fails while another handle holds the file. Succeeding
            // here shows the loader closed the file despite the exception.
            new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            Assert.Throws<System.IndexOutOfRangeException>(() => LodMgr.LoadDataList(new List<Row>(), "Short"));
            new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }

        [Fact]
        public void GetCsvEntityClass_makes_the_named_type()
        {
            // For a nested type the assembly-qualified name includes the outer class, so this
            // checks that such names resolve too.
            Assert.IsType<Item>(LodMgr.GetCsvEntityClass(typeof(Item).AssemblyQualifiedName));
        }
    }
}

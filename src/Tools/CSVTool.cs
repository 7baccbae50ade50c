using System.IO;
using System.Text;

namespace MyTool.Tools
{
    /// <summary>
    /// csv文件工具
    /// </summary>
    public static class CSVTool
    {
        /// <summary>
        /// 获取文件编码: the encoding that the file's byte-order mark names, UTF-8 where there is none.
        /// </summary>
        public static Encoding GetType(string path)
        {
            byte[] bom = new byte[2];
            using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                fileStream.Read(bom, 0, 2);
            }
            if (bom[0] == 0xFF && bom[1] == 0xFE)
            {
                return Encoding.Unicode;
            }
            if (bom[0] == 0xFE && bom[1] == 0xFF)
            {
                return Encoding.BigEndianUnicode;
            }
            return Encoding.UTF8;
        }
    }
}

/*
 * Static helpers that read a UTF-8 text file as one joined string and convert an image to PNG
 * bytes or bytes back into an image.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace GW_Util
{
    /// <summary>
    /// 文件与图片的通用接口
    /// </summary>
    public class GW_UtilInterface
    {
        /// <summary>
        /// 读取整个文本文件，各行以strSeparator连接
        /// </summary>
        public static string ReadStringFromFile(string strFileName, string strSeparator)
        {
            // A missing file gives an empty string rather than an exception.
            if (!File.Exists(strFileName))
            {
                return "";
            }
            string[] arrLines = File.ReadAllLines(strFileName, Encoding.UTF8);
            // Line endings are dropped: lines "a" and "b" with separator ";" give "a;b".
            return string.Join(strSeparator, arrLines);
        }

        public static byte[] ImageToBytes(Image img)
        {
            if (img == null)
            {
                return null;
            }
            using (MemoryStream objStream = new MemoryStream())
            {
                img.Save(objStream, ImageFormat.Png);
                return objStream.ToArray();
            }
        }

        public static Image BytesToImage(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return null;
            }
            // Image.FromStream needs its stream kept open, so the Bitmap copy is what outlives the
            // disposed stream.
            using (MemoryStream objStream = new MemoryStream(data))
            using (Image objImage = Image.FromStream(objStream))
            {
                //复制一份，使图片不依赖已关闭的流
                return new Bitmap(objImage);
            }
        }
    }
}

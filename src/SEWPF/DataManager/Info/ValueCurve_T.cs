/*
 * Keeps a float array as Deflate-compressed bytes and rebuilds it on request. The constructor
 * compresses the floats' raw bytes and records the count in PointNumber; decompressToFloatArray
 * inflates them and accepts only exactly four bytes per point.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace SEWPF.DataManager.Info
{
    /// <summary>
    /// 压缩保存的测井曲线值：float32采样以Deflate压缩保存
    /// </summary>
    public class ValueCurve_T
    {
        private byte[] m_arrCompressedData = null;

        /// <summary>
        /// Publicly settable; changing it after construction makes decompressToFloatArray's size
        /// check fail and return null.
        /// </summary>
        public int PointNumber { get; set; }

        /// <summary>
        /// A null array throws NullReferenceException; an empty one gives PointNumber 0 and
        /// decompresses to an empty array. Bytes are copied in the machine's own byte order.
        /// </summary>
        public ValueCurve_T(float[] arrValue)
        {
            PointNumber = arrValue.Length;
            byte[] arrBytes = new byte[arrValue.Length * 4];
            Buffer.BlockCopy(arrValue, 0, arrBytes, 0, arrBytes.Length);
            using (MemoryStream objStream = new MemoryStream())
            {
                // This using must end before ToArray, because DeflateStream writes its last
                // compressed block only when disposed.
                using (DeflateStream objZip = new DeflateStream(objStream, CompressionMode.Compress))
                {
                    objZip.Write(arrBytes, 0, arrBytes.Length);
                }
                m_arrCompressedData = objStream.ToArray();
            }
        }

        /// <summary>
        /// 解压为采样值，失败时返回null
        /// </summary>
        public float[] decompressToFloatArray()
        {
            if (m_arrCompressedData == null)
            {
                return null;
            }
            try
            {
                using (MemoryStream objOut = new MemoryStream())
                {
                    using (DeflateStream objZip = new DeflateStream(new MemoryStream(m_arrCompressedData), CompressionMode.Decompress))
                    {
                        objZip.CopyTo(objOut);
                    }
                    byte[] arrBytes = objOut.ToArray();
                    // Example: 100 points need exactly 400 bytes; any other length gives null.
                    if (arrBytes.Length != PointNumber * 4)
                    {
                        return null;
                    }
                    float[] arrValue = new float[PointNumber];
                    Buffer.BlockCopy(arrBytes, 0, arrValue, 0, arrBytes.Length);
                    return arrValue;
                }
            }
            catch (InvalidDataException)
            {
                // Corrupt compressed data surfaces as InvalidDataException; other exceptions are
                // not caught.
                return null;
            }
        }
    }
}

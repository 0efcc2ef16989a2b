/*
 * Reads one gather at a time from a file laid out as the class summary describes. open loads and
 * checks the 28-byte header and keeps the file open; readPreseismicGatherData checks the in-line
 * and cross-line pair, reads that position's entry in the index table, jumps to the gather and
 * reads its trace headers and samples into new arrays. Each read seeks from the start of the file,
 * so no stream position carries over between calls.
 */
using System;
using System.IO;

namespace PlantFormInterfracForCSharpDll
{
    /// <summary>
    /// 叠前道集读取。文件格式（小端）：
    ///   头部：int32 最小线号、最大线号、线号增量、最小道号、最大道号、道号增量、每道采样点数；
    ///   索引：按线号、再按道号排列的各CDP道集在文件中的位置，int64，0表示该CDP没有道集；
    ///   道集：int32 道数n；n个道头（float32 炮检距、方位角、入射角）；n道数据，每道为采样点数个float32。
    /// </summary>
    public class PreseisReaderIOForCPlus
    {
        /// <summary>
        /// Closing m_refReader also closes this stream; close only drops the reference.
        /// </summary>
        private FileStream m_refStream = null;
        private BinaryReader m_refReader = null;
        private int m_nMinInLine, m_nMaxInLine, m_nInLineInc;
        private int m_nMinXLine, m_nMaxXLine, m_nXLineInc;
        private int m_nSampleCount;

        /// <summary>
        /// Mirrors CubeReaderIOForCPlus.open with a seven-int header: true when the file exists,
        /// the header reads, and both increments and the sample count are positive; otherwise the
        /// reader is closed and false returned.
        /// </summary>
        public bool open(string strID, string strPath)
        {
            close();
            if (string.IsNullOrEmpty(strPath) || !File.Exists(strPath))
            {
                return false;
            }
            try
            {
                m_refStream = new FileStream(strPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                m_refReader = new BinaryReader(m_refStream);
                m_nMinInLine = m_refReader.ReadInt32();
                m_nMaxInLine = m_refReader.ReadInt32();
                m_nInLineInc = m_refReader.ReadInt32();
                m_nMinXLine = m_refReader.ReadInt32();
                m_nMaxXLine = m_refReader.ReadInt32();
                m_nXLineInc = m_refReader.ReadInt32();
                m_nSampleCount = m_refReader.ReadInt32();
            }
            catch (IOException)
            {
                close();
                return false;
            }
            // A zero increment would make the % and / in readPreseismicGatherData throw
            // DivideByZeroException.
            if (m_nInLineInc <= 0 || m_nXLineInc <= 0 || m_nSampleCount <= 0)
            {
                close();
                return false;
            }
            return true;
        }

        public void close()
        {
            if (m_refReader != null)
            {
                m_refReader.Close();
            }
            m_refReader = null;
            m_refStream = null;
        }

        /// <summary>
        /// 读(nInLine,nXLine)处的道集：arrGatherData[道,采样]、道数、采样点数及各道道头
        /// </summary>
        public bool readPreseismicGatherData(int nInLine, int nXLine, ref float[,] arrGatherData, ref int nTraceCount,
            ref int nSampleCount, ref GW_PRESTACK_SEISMIC_TRACE_HEADER[] arrTraceInfo)
        {
            // Returns false with every ref argument untouched when no file is open, the pair is
            // out of range or off grid, the index entry is not positive, or the gather has no
            // traces; the ref values are assigned only at the end.
            if (m_refReader == null ||
                nInLine < m_nMinInLine || nInLine > m_nMaxInLine || (nInLine - m_nMinInLine) % m_nInLineInc != 0 ||
                nXLine < m_nMinXLine || nXLine > m_nMaxXLine || (nXLine - m_nMinXLine) % m_nXLineInc != 0)
            {
                return false;
            }
            long nXLineNum = (m_nMaxXLine - m_nMinXLine) / m_nXLineInc + 1;
            long nIndex = (long)(nInLine - m_nMinInLine) / m_nInLineInc * nXLineNum + (nXLine - m_nMinXLine) / m_nXLineInc;
            m_refStream.Seek(7 * 4 + nIndex * 8, SeekOrigin.Begin);
            long nPos = m_refReader.ReadInt64();
            // 0 marks a position with no gather, and negative values are refused the same way.
            if (nPos <= 0)
            {
                return false;
            }
            // A position past the end of the file is not checked; the following reads then throw
            // EndOfStreamException, which is not caught.
            m_refStream.Seek(nPos, SeekOrigin.Begin);
            int nCount = m_refReader.ReadInt32();
            if (nCount <= 0)
            {
                return false;
            }
            // All trace headers precede the samples, so they are read in full first; a gather of n
            // traces takes 4 + 12n + 4 × n × samples bytes.
            GW_PRESTACK_SEISMIC_TRACE_HEADER[] arrHeader = new GW_PRESTACK_SEISMIC_TRACE_HEADER[nCount];
            for (int i = 0; i < nCount; i++)
            {
                arrHeader[i] = new GW_PRESTACK_SEISMIC_TRACE_HEADER();
                arrHeader[i].m_fOffset = m_refReader.ReadSingle();
                arrHeader[i].m_fAzimuth = m_refReader.ReadSingle();
                arrHeader[i].m_fAngle = m_refReader.ReadSingle();
            }
            // Filled trace by trace, so arrData[i, j] is sample j of trace i, matching the file
            // order.
            float[,] arrData = new float[nCount, m_nSampleCount];
            for (int i = 0; i < nCount; i++)
            {
                for (int j = 0; j < m_nSampleCount; j++)
                {
                    arrData[i, j] = m_refReader.ReadSingle();
                }
            }
            arrGatherData = arrData;
            arrTraceInfo = arrHeader;
            nTraceCount = nCount;
            nSampleCount = m_nSampleCount;
            return true;
        }
    }
}

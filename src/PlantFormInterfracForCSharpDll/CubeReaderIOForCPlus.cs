/*
 * Reads traces from a volume file by random access, following the layout in the class summary.
 * open reads and checks the header once and keeps the file open. Every read then turns an in-line
 * and cross-line pair into a trace number through traceIndex, seeks to that trace and reads its
 * floats, so no stream position carries over between calls. traceIndex is the single bounds and
 * grid test for all reads and canGetXY, and it fails while no file is open; getX and getY work
 * from the header alone with no grid check.
 */
using System;
using System.IO;

namespace PlantFormInterfracForCSharpDll
{
    /// <summary>
    /// 叠后地震数据体读取。文件格式（小端）：
    ///   头部：int32 最小线号、最大线号、线号增量、最小道号、最大道号、道号增量、道长（采样点数）；
    ///         float64 原点X、原点Y（最小线号最小道号处），线号每增加一个增量的dX、dY，道号每增加一个增量的dX、dY；
    ///   数据：按线号、再按道号排列的各道，每道为道长个float32。
    /// </summary>
    public class CubeReaderIOForCPlus
    {
        /// <summary>
        /// Header size that open reads: seven int32 values (28 bytes) plus six float64 values (48
        /// bytes) = 76, where trace 0 begins; it must match the reads in open.
        /// </summary>
        private const int HEADER_SIZE = 7 * 4 + 6 * 8;

        /// <summary>
        /// Owned through m_refReader: closing the reader also closes this stream, and close only
        /// drops the reference.
        /// </summary>
        private FileStream m_refStream = null;
        private BinaryReader m_refReader = null;
        /// <summary>
        /// Header values stay in these fields after close or a failed open, and getX and getY keep
        /// using them.
        /// </summary>
        private int m_nMinInLine, m_nMaxInLine, m_nInLineInc;
        private int m_nMinXLine, m_nMaxXLine, m_nXLineInc;
        private int m_nTraceLength;
        private double m_fOriX, m_fOriY, m_fInLineDX, m_fInLineDY, m_fXLineDX, m_fXLineDY;

        /// <summary>
        /// Returns true only when the file exists, the whole header reads, and both increments and
        /// the trace length are positive; on any false return the reader is left closed. A file
        /// already open is closed first, so one instance reads one file at a time.
        /// </summary>
        public bool open(string strID, string strPath)
        {
            close();
            if (string.IsNullOrEmpty(strPath) || !File.Exists(strPath))
            {
                return false;
            }
            // A file shorter than the header throws EndOfStreamException, an IOException, and is
            // caught here; other exceptions, such as UnauthorizedAccessException from the
            // FileStream constructor, reach the caller.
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
                m_nTraceLength = m_refReader.ReadInt32();
                m_fOriX = m_refReader.ReadDouble();
                m_fOriY = m_refReader.ReadDouble();
                m_fInLineDX = m_refReader.ReadDouble();
                m_fInLineDY = m_refReader.ReadDouble();
                m_fXLineDX = m_refReader.ReadDouble();
                m_fXLineDY = m_refReader.ReadDouble();
            }
            catch (IOException)
            {
                close();
                return false;
            }
            // A zero increment would make the % and / in traceIndex throw DivideByZeroException,
            // and a trace length of 0 would give every trace the same offset.
            if (m_nInLineInc <= 0 || m_nXLineInc <= 0 || m_nTraceLength <= 0)
            {
                close();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Can be called repeatedly or before open; it clears both handles but keeps the header
        /// fields.
        /// </summary>
        public void close()
        {
            if (m_refReader != null)
            {
                // BinaryReader.Close also closes the FileStream it wraps, which releases the file.
                m_refReader.Close();
            }
            m_refReader = null;
            m_refStream = null;
        }

        private bool traceIndex(int nInLine, int nXLine, out long nIndex)
        {
            nIndex = -1;
            if (m_refReader == null ||
                nInLine < m_nMinInLine || nInLine > m_nMaxInLine || (nInLine - m_nMinInLine) % m_nInLineInc != 0 ||
                nXLine < m_nMinXLine || nXLine > m_nMaxXLine || (nXLine - m_nMinXLine) % m_nXLineInc != 0)
            {
                return false;
            }
            long nXLineNum = (m_nMaxXLine - m_nMinXLine) / m_nXLineInc + 1;
            // The cast to long before multiplying keeps the product from overflowing int.
            nIndex = (long)(nInLine - m_nMinInLine) / m_nInLineInc * nXLineNum + (nXLine - m_nMinXLine) / m_nXLineInc;
            return true;
        }

        /// <summary>
        /// 读一道到arrData[nOffset..]，最多nTraceLength个采样，道长不足的部分补0
        /// </summary>
        private bool readTrace(int nInLine, int nXLine, float[] arrData, int nOffset, int nTraceLength)
        {
            long nIndex;
            // Nothing is written on a false return; the target span is checked against
            // arrData.Length.
            if (arrData == null || !traceIndex(nInLine, nXLine, out nIndex) || nOffset + nTraceLength > arrData.Length)
            {
                return false;
            }
            // Offset = 76 + index × trace length × 4, with 4L keeping it in long. Example: index
            // 27 with 500 samples per trace gives 76 + 27 × 2000 = 54076.
            m_refStream.Seek(HEADER_SIZE + nIndex * m_nTraceLength * 4L, SeekOrigin.Begin);
            // A request longer than the file's trace is padded with 0; a shorter one reads only
            // its first samples. A file that ends early makes ReadSingle throw
            // EndOfStreamException, uncaught here, after some samples are written.
            int nRead = Math.Min(nTraceLength, m_nTraceLength);
            for (int i = 0; i < nTraceLength; i++)
            {
                arrData[nOffset + i] = i < nRead ? m_refReader.ReadSingle() : 0.0f;
            }
            return true;
        }

        /// <summary>
        /// Writes one trace from index 0; nTraceLength may differ from the file's and is truncated
        /// or zero-padded by readTrace.
        /// </summary>
        public bool readSeismicTraceData(int nInLine, int nXLine, float[] arrTraceData, int nTraceLength)
        {
            return readTrace(nInLine, nXLine, arrTraceData, 0, nTraceLength);
        }

        /// <summary>
        /// Reads the traces from nStartXLine in cross-line increments up to nEndXLine on one
        /// in-line, each a full file trace, laid end to end.
        /// </summary>
        public bool readSeismicInLineData(int nInLine, int nStartXLine, int nEndXLine, float[] arrData, int nDataLength)
        {
            if (m_refReader == null || nEndXLine < nStartXLine)
            {
                return false;
            }
            // Integer division drops an off-grid end: start 10, end 21, increment 2 gives 11 / 2 +
            // 1 = 6 traces, 10 through 20.
            int nTraceNum = (nEndXLine - nStartXLine) / m_nXLineInc + 1;
            if (nDataLength < nTraceNum * m_nTraceLength)
            {
                return false;
            }
            for (int i = 0; i < nTraceNum; i++)
            {
                // A start off the grid or out of range fails on the first trace; a later failure
                // leaves the earlier traces already written.
                if (!readTrace(nInLine, nStartXLine + i * m_nXLineInc, arrData, i * m_nTraceLength, m_nTraceLength))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same as readSeismicInLineData with the roles swapped: it steps over in-lines at one
        /// cross-line.
        /// </summary>
        public bool readSeismicXLineData(int nXLine, int nStartInLine, int nEndInLine, float[] arrData, int nDataLength)
        {
            if (m_refReader == null || nEndInLine < nStartInLine)
            {
                return false;
            }
            int nTraceNum = (nEndInLine - nStartInLine) / m_nInLineInc + 1;
            if (nDataLength < nTraceNum * m_nTraceLength)
            {
                return false;
            }
            for (int i = 0; i < nTraceNum; i++)
            {
                if (!readTrace(nStartInLine + i * m_nInLineInc, nXLine, arrData, i * m_nTraceLength, m_nTraceLength))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads the trace for each (arrInLine[i], arrXLine[i]) pair into slot i in array order;
        /// duplicate pairs are read again, and empty arrays return true without touching arrData.
        /// </summary>
        public bool readSeismicPathData(int[] arrInLine, int[] arrXLine, float[] arrData, int nDataLength)
        {
            if (m_refReader == null || arrInLine == null || arrXLine == null || arrInLine.Length != arrXLine.Length)
            {
                return false;
            }
            if (nDataLength < arrInLine.Length * m_nTraceLength)
            {
                return false;
            }
            for (int i = 0; i < arrInLine.Length; i++)
            {
                if (!readTrace(arrInLine[i], arrXLine[i], arrData, i * m_nTraceLength, m_nTraceLength))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True only when a file is open and the pair lies on the grid, the same test the reads
        /// use; the file's actual length is not checked.
        /// </summary>
        public bool canGetXY(int nInLine, int nXLine)
        {
            long nIndex;
            return traceIndex(nInLine, nXLine, out nIndex);
        }

        public float getX(int nInLine, int nXLine)
        {
            return (float)(m_fOriX + (double)(nInLine - m_nMinInLine) / m_nInLineInc * m_fInLineDX +
                (double)(nXLine - m_nMinXLine) / m_nXLineInc * m_fXLineDX);
        }

        /// <summary>
        /// Same formula as getX, using OriY, InLineDY and XLineDY.
        /// </summary>
        public float getY(int nInLine, int nXLine)
        {
            return (float)(m_fOriY + (double)(nInLine - m_nMinInLine) / m_nInLineInc * m_fInLineDY +
                (double)(nXLine - m_nMinXLine) / m_nXLineInc * m_fXLineDY);
        }
    }
}

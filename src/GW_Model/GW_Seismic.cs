/*
 * Wraps one seismic volume. It keeps the volume's info record and reads traces through a native
 * cube reader along an inline, a crossline or an arbitrary path. The traces are held in memory,
 * together with a histogram and an RMS amplitude. Each line-read method fills m_lstCdpPoint with
 * (inline, crossline) points, then runs readSeismicData on a BackgroundWorker while a modal
 * progress form blocks the caller; the worker's completion handler closes that form. The reader
 * opens lazily on the first read, and it is closed when the info switches to other data, on
 * Dispose, and in the finalizer. setSeismicInfo should come first, because every read uses its
 * path, index and trace length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.IO;
using GW_Util;

namespace GW_Model
{
    public class GW_Seismic : GW_Data
    {
        #region Variable

        protected gw_seismic_info m_refSeismicInfo;
        protected List<GW_SEISMIC_TRACE_DATA> m_lstSeismicData;
        protected List<Point> m_lstCdpPoint;
        /// <summary>
        /// Amplitude scale taken from the data range or the samples; 0.8 until setSeismicInfo or
        /// calculateMinMaxValue replaces it.
        /// </summary>
        protected float m_fMeanSquare = 0.8f;

        /// <summary>
        /// Native reader, opened with the data index as a string plus the file path.
        /// </summary>
        private PlantFormInterfracForCSharpDll.CubeReaderIOForCPlus m_refCubereader;
        /// <summary>
        /// Whether m_refCubereader is currently open; the read methods open the reader on demand
        /// when this is false.
        /// </summary>
        private bool m_bOpenCubeReader;
        private GW_Histogram m_refHistogramData;

        /// <summary>
        /// Survey geometry used to turn inline/crossline into X/Y when the cube reader cannot
        /// supply coordinates.
        /// </summary>
        private GW_CoordBinMap m_refCoordBinMap;

        /// <summary>
        /// Exists only while a line read is in progress; the completion handler closes it and sets
        /// it back to null.
        /// </summary>
        private GW_ProgressBar_Form m_refProgressBarForm;
        private System.ComponentModel.BackgroundWorker m_refProgressWorker;

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// The worker handlers are attached once, here. WorkerReportsProgress is switched on by
        /// each line-read method just before it starts the worker.
        /// </summary>
        public GW_Seismic()
        {
            m_refCubereader = new PlantFormInterfracForCSharpDll.CubeReaderIOForCPlus();

            m_lstSeismicData = new List<GW_SEISMIC_TRACE_DATA>();
            m_lstCdpPoint = new List<Point>();
            m_refHistogramData = new GW_Histogram();

            m_refCoordBinMap = new GW_CoordBinMap();
            m_refProgressWorker = new System.ComponentModel.BackgroundWorker();
            m_refProgressWorker.WorkerSupportsCancellation = true;
            m_refProgressWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(m_refProgressWorker_DoWork);
            m_refProgressWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(m_refProgressWorker_ProgressChanged);
            m_refProgressWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(m_refProgressWorker_RunWorkerCompleted);
        }

        ~GW_Seismic()
        {
            closeCubeReader();
        }

        public override void Dispose()
        {
            closeCubeReader();
        }

        /// <summary>
        /// Closing the form ends the ShowDialog call in the line-read method, which then returns to
        /// its caller.
        /// </summary>
        void m_refProgressWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (m_refProgressBarForm != null)
            {
                m_refProgressBarForm.Close();
                m_refProgressBarForm = null;
            }
        }

        /// <summary>
        /// The reported value is the trace index rather than a percentage; the form's range is set
        /// to 0..point count, so the bar still fills correctly.
        /// </summary>
        void m_refProgressWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            if (m_refProgressBarForm != null)
            {
                m_refProgressBarForm.setValue(e.ProgressPercentage);
            }
        }

        /// <summary>
        /// The bool result is discarded; the line-read methods have already opened the reader
        /// before starting the worker.
        /// </summary>
        void m_refProgressWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            readSeismicData();
        }


        #endregion

        public List<GW_SEISMIC_TRACE_DATA> SeismicData
        {
            get
            {
                return m_lstSeismicData;
            }
        }

        public gw_seismic_info SeismicInfo
        {
            get
            {
                return m_refSeismicInfo;
            }
        }

        public GW_Histogram getHistogramData()
        {
            return m_refHistogramData;
        }

        /// <summary>
        /// The reader is closed only when the data index or path changes, so the next read reopens
        /// it against the new data.
        /// </summary>
        public void setSeismicInfo(gw_seismic_info objInfo)
        {
            if (objInfo.m_nDataIdx != m_refSeismicInfo.m_nDataIdx || objInfo.m_strPath != m_refSeismicInfo.m_strPath)
            {
                closeCubeReader();
            }
            m_refSeismicInfo = objInfo;
            // Estimates RMS from the range ends alone: min -3 and max 4 give sqrt((9+16)/2) ≈
            // 3.54. If the result is zero, it is set to 1 so that the scale is never zero.
            m_fMeanSquare = (float)Math.Sqrt((m_refSeismicInfo.m_fMinValue * m_refSeismicInfo.m_fMinValue + m_refSeismicInfo.m_fMaxValue * m_refSeismicInfo.m_fMaxValue) / 2.0f);
            if (m_fMeanSquare == 0.0f)
            {
                m_fMeanSquare = 1.0f;
            }

            // Loads the survey's geometry from the database so that ic2xy works for this volume.
            gw_survey_info objSurveyInfo = new gw_survey_info();
            GW_DatabaseAdapter.instance().getSurveyInfo(objInfo.m_nSurveyID, ref objSurveyInfo);
            m_refCoordBinMap.setSurveyInfo(objSurveyInfo);
        }

        public gw_seismic_info getSeismicInfo()
        {
            return m_refSeismicInfo;
        }

        public void setMuteAmp(float fMuteAmp)
        {
            m_refSeismicInfo.m_fMuteAmp = fMuteAmp;
        }

        public void setSeismicStartTime(int nStartTime)
        {
            m_refSeismicInfo.m_nStartTime = nStartTime;
        }

        public int getSeismicStartTime()
        {
            return m_refSeismicInfo.m_nStartTime;
        }

        /// <summary>
        /// The time of the last sample. Example: start 1000, 501 samples and rate 2 give 1000 +
        /// 500×2 = 2000.
        /// </summary>
        public int getSeismicEndTime()
        {
            return m_refSeismicInfo.m_nStartTime + (m_refSeismicInfo.m_nTraceLength - 1) * m_refSeismicInfo.m_nSampleRate;
        }

        public void setSeismicSampleRate(int nSampleRate)
        {
            m_refSeismicInfo.m_nSampleRate = nSampleRate;
        }

        public int getSeismicSampleRate()
        {
            return m_refSeismicInfo.m_nSampleRate;
        }

        public void setSeismicSampleNumber(int nTraceLength)
        {
            m_refSeismicInfo.m_nTraceLength = nTraceLength;
        }

        public int getSeismicSampleNumber()
        {
            return m_refSeismicInfo.m_nTraceLength;
        }

        public void addSeismicTrace(GW_SEISMIC_TRACE_DATA refTraceData)
        {
            m_lstSeismicData.Add(refTraceData);
        }

        /// <summary>
        /// Writes every sample of every trace, trace after trace, as raw 4-byte floats with no
        /// header. The file goes into the working directory, named after the data name, and
        /// FileMode.Create overwrites any existing file.
        /// </summary>
        public void saveTraceDataToFile()
        {
            FileStream objFs = new FileStream("./" + m_strDataName + ".seismic", FileMode.Create);
            BinaryWriter objBw = new BinaryWriter(objFs);
            for (int i = 0; i < m_lstSeismicData.Count; ++i)
            {
                for (int j = 0; j < m_lstSeismicData[i].m_arrTraceData.Length; ++j)
                {
                    objBw.Write(m_lstSeismicData[i].m_arrTraceData[j]);
                }
            }
            objBw.Close();
        }

        /// <summary>
        /// On an index outside 0..count-1, returns false with a default-constructed trace.
        /// </summary>
        public bool getSeismicTrace(int nIdx, out GW_SEISMIC_TRACE_DATA refTraceData)
        {
            if(nIdx >= 0 && nIdx < m_lstSeismicData.Count)
            {
                refTraceData = m_lstSeismicData[nIdx];
                return true;
            }
            refTraceData = new GW_SEISMIC_TRACE_DATA();
            return false;
        }

        public int getSeismicTraceCount()
        {
            return m_lstSeismicData.Count;
        }

        public void clearSeismicTrace()
        {
            m_lstSeismicData.Clear();
        }

        public void setValueRange(float fMin, float fMax)
        {
            m_refSeismicInfo.m_fMinValue = fMin;
            m_refSeismicInfo.m_fMaxValue = fMax;
        }

        public void getValueRange(out float fMin, out float fMax)
        {
            fMin = m_refSeismicInfo.m_fMinValue;
            fMax = m_refSeismicInfo.m_fMaxValue;
        }

        public void setMeanSquareValue(float fMean)
        {
            m_fMeanSquare = fMean;
        }

        public float getMeanSquareValue()
        {
            return m_fMeanSquare;
        }

        /// <summary>
        /// Scans every sample: the very first sample seeds min and max, and RMS is taken over the
        /// nonzero samples only. Example: samples 0, 3, -4 give min -4, max 3 and RMS sqrt(25/2) ≈
        /// 3.54. With no traces, min and max keep their old values and RMS becomes 1.
        /// </summary>
        public void calculateMinMaxValue()
        {
            int nNum = 0;
            float fValue = 0;
            double fSum = 0;
            for (int i = 0; i < m_lstSeismicData.Count; ++i)
            {
                GW_SEISMIC_TRACE_DATA refTraceData = m_lstSeismicData[i];
                for (int j = 0; j < refTraceData.m_arrTraceData.Length; ++j)
                {
                    fValue = refTraceData.m_arrTraceData[j];
                    if (i == 0 && j == 0)
                    {
                        m_refSeismicInfo.m_fMinValue = fValue;
                        m_refSeismicInfo.m_fMaxValue = fValue;
                    }
                    else
                    {
                        if (fValue < m_refSeismicInfo.m_fMinValue)
                        {
                            m_refSeismicInfo.m_fMinValue = fValue;
                        }
                        if (fValue > m_refSeismicInfo.m_fMaxValue)
                        {
                            m_refSeismicInfo.m_fMaxValue = fValue;
                        }
                    }
                    // Zero samples are left out of both the sum and the count, so traces padded
                    // with zeros don't pull the RMS down.
                    if (fValue * fValue != 0)
                    {
                        fSum += fValue * fValue;
                        ++nNum;
                    }
                }
            }

            if (nNum > 0)
            {
                m_fMeanSquare = (float)Math.Sqrt(fSum / nNum);
            }
            else
            {
                m_fMeanSquare = 1;
            }
            if (m_fMeanSquare == 0.0f)
            {
                m_fMeanSquare = 1;
            }
        }

        /// <summary>
        /// Always closes first, so calling this reopens the reader even if it is already open.
        /// </summary>
        public bool openCubeReader()
        {
            closeCubeReader();
            m_bOpenCubeReader = m_refCubereader.open(m_refSeismicInfo.m_nDataIdx.ToString(), m_refSeismicInfo.m_strPath);
            return m_bOpenCubeReader;
        }

        /// <summary>
        /// Reads one trace straight into the caller's array. The reader is asked for m_nTraceLength
        /// samples whatever the array's length, so the array is expected to hold at least that
        /// many; an empty array returns false at once.
        /// </summary>
        public bool readSeismicData(int nInLine, int nXLine, ref float[] refTraceData)
        {
            if (refTraceData.Length == 0)
            {
                return false;
            }
            if (!m_bOpenCubeReader)
            {
                m_bOpenCubeReader = openCubeReader();
            }
            if(!m_bOpenCubeReader)
            {
                return false;
            }
            return m_refCubereader.readSeismicTraceData(nInLine, nXLine, refTraceData, m_refSeismicInfo.m_nTraceLength);
        }

        /// <summary>
        /// Reads the traces from nStartXLine to nEndXLine in steps of m_nXLineInc along one inline,
        /// skipping the read when the same points are already loaded.
        /// </summary>
        public bool readInLineSeismicData(int nInLine, int nStartXLine, int nEndXLine)
        {
            if (!m_bOpenCubeReader)
            {
                m_bOpenCubeReader = openCubeReader();
            }
            if (!m_bOpenCubeReader)
            {
                return false;
            }

            // Stays true only if each requested point matches the stored point at the same index.
            // Example: stored (5,10),(5,12),(5,14) and a request for inline 5, 10..14 step 2 all
            // match, so nothing is reread.
            bool bAgain = true;
            int i = 0;
            for(int nXLine = nStartXLine; nXLine <= nEndXLine; ++i, nXLine += SeismicInfo.m_nXLineInc)
            {
                if (i >= 0 && i < m_lstCdpPoint.Count)
                {
                    if (m_lstCdpPoint[i].Equals(new Point(nInLine, nXLine)))
                    {
                        continue;
                    }
                    else
                    {
                        bAgain = false;
                    }
                }
                else
                {
                    bAgain = false;
                }
                // Reached on the first mismatch or when the stored list runs out; continue skips
                // it while the points match.
                break;
            }
            if (bAgain)
            {
                return true;
            }
            // The old traces and points are dropped before the new point list is built;
            // readSeismicData then fills traces in this order.
            clearSeismicTrace();
            m_lstCdpPoint.Clear();
            for(int nXLine = nStartXLine; nXLine <= nEndXLine; nXLine += SeismicInfo.m_nXLineInc)
            {
                m_lstCdpPoint.Add(new Point(nInLine, nXLine));
            }

            // RunWorkerAsync reads on a worker thread while ShowDialog blocks here until the
            // completion handler closes the form. The method returns true even after a cancel, in
            // which case the point list has been trimmed to the traces actually read.
            m_refProgressBarForm = new GW_ProgressBar_Form();
            m_refProgressBarForm.addMessage("Read Seismic Data ...");
            m_refProgressBarForm.setRange(0, m_lstCdpPoint.Count);
            m_refProgressWorker.WorkerReportsProgress = true;
            m_refProgressWorker.RunWorkerAsync();
            m_refProgressBarForm.ShowDialog();
            return true;
        }

        /// <summary>
        /// Same as readInLineSeismicData, but it holds the crossline fixed and steps the inline by
        /// m_nInLineInc.
        /// </summary>
        public bool readXLineSeismicData(int nXLine, int nStartInLine, int nEndInLine)
        {
            if (!m_bOpenCubeReader)
            {
                m_bOpenCubeReader = openCubeReader();
            }
            if (!m_bOpenCubeReader)
            {
                return false;
            }

            bool bAgain = true;
            int i = 0;
            for(int nInLine = nStartInLine; nInLine <= nEndInLine; ++i, nInLine += SeismicInfo.m_nInLineInc)
            {
                if (i >= 0 && i < m_lstCdpPoint.Count)
                {
                    if (m_lstCdpPoint[i].Equals(new Point(nInLine, nXLine)))
                    {
                        continue;
                    }
                    else
                    {
                        bAgain = false;
                    }
                }
                else
                {
                    bAgain = false;
                }
                break;
            }
            if (bAgain)
            {
                return true;
            }
            clearSeismicTrace();
            m_lstCdpPoint.Clear();
            for(int nInLine = nStartInLine; nInLine <= nEndInLine; nInLine += SeismicInfo.m_nInLineInc)
            {
                m_lstCdpPoint.Add(new Point(nInLine, nXLine));
            }


            m_refProgressBarForm = new GW_ProgressBar_Form();
            m_refProgressBarForm.addMessage("Read Seismic Data ...");
            m_refProgressBarForm.setRange(0, m_lstCdpPoint.Count);
            m_refProgressWorker.WorkerReportsProgress = true;
            m_refProgressWorker.RunWorkerAsync();
            m_refProgressBarForm.ShowDialog();
            return true;
        }

        /// <summary>
        /// Each path Point carries the inline in X and the crossline in Y. Unlike the line reads,
        /// there is no check against the loaded points, so the traces are always reread.
        /// </summary>
        public bool readPathLineSeismicData(List<Point> lstPath)
        {
            if (!m_bOpenCubeReader)
            {
                m_bOpenCubeReader = openCubeReader();
            }
            if (!m_bOpenCubeReader)
            {
                return false;
            }
            clearSeismicTrace();
            m_lstCdpPoint.Clear();
            for(int i = 0; i < lstPath.Count; ++i)
            {
                int nInLine, nXLine;
                nInLine = lstPath[i].X;
                nXLine = lstPath[i].Y;
                m_lstCdpPoint.Add(new Point(nInLine, nXLine));
            }


            m_refProgressBarForm = new GW_ProgressBar_Form();
            m_refProgressBarForm.addMessage("Read Seismic Data ...");
            m_refProgressBarForm.setRange(0, m_lstCdpPoint.Count);
            m_refProgressWorker.WorkerReportsProgress = true;
            m_refProgressWorker.RunWorkerAsync();
            m_refProgressBarForm.ShowDialog();
            return true;
        }

        /// <summary>
        /// Reads one trace for each point in m_lstCdpPoint into a single reused buffer. Each
        /// trace's header records whether its read succeeded, together with its line numbers and
        /// X/Y. The histogram is recomputed at the end.
        /// </summary>
        public bool readSeismicData()
        {
            if (!m_bOpenCubeReader)
            {
                m_bOpenCubeReader = openCubeReader();
            }
            if (!m_bOpenCubeReader)
            {
                return false;
            }

            clearSeismicTrace();
            int nTraceLength = m_refSeismicInfo.m_nTraceLength;
            float[] arrTraceData = new float[nTraceLength];
            for (int i = 0; i < m_lstCdpPoint.Count; ++i)
            {
                // BackgroundWorker.ReportProgress throws InvalidOperationException when
                // WorkerReportsProgress is false. That flag is set only by the line-read methods,
                // so a direct call before any line read fails here.
                m_refProgressWorker.ReportProgress(i);
                if(m_refProgressBarForm != null && m_refProgressBarForm.wasCanceled())
                {
                    m_refProgressWorker.CancelAsync();
                    // Trims the points that were never read so that m_lstCdpPoint lines up index
                    // for index with the traces kept.
                    m_lstCdpPoint.RemoveRange(i, m_lstCdpPoint.Count - i);
                    break;
                }
                int nInLine, nXLine;
                nInLine = m_lstCdpPoint[i].X;
                nXLine = m_lstCdpPoint[i].Y;
                bool bReadOK = m_refCubereader.readSeismicTraceData(nInLine, nXLine, arrTraceData, nTraceLength);
                GW_SEISMIC_TRACE_DATA objTraceData = new GW_SEISMIC_TRACE_DATA();
                objTraceData.m_refTraceHeader.m_bValid = bReadOK;
                objTraceData.m_refTraceHeader.m_nInLine = nInLine;
                objTraceData.m_refTraceHeader.m_nXLine = nXLine;
                float fX = 0, fY = 0;
                // Coordinates come from the cube reader when it has them; otherwise they are
                // computed from the survey geometry.
                if(m_refCubereader.canGetXY(nInLine, nXLine))
                {
                    fX = m_refCubereader.getX(nInLine, nXLine);
                    fY = m_refCubereader.getY(nInLine, nXLine);
                }
                else
                {
                    m_refCoordBinMap.ic2xy(nInLine, nXLine, ref fX, ref fY);
                }
                objTraceData.m_refTraceHeader.m_fX = fX;
                objTraceData.m_refTraceHeader.m_fY = fY;
                // Each trace gets its own array because the shared buffer is overwritten on the
                // next iteration.
                objTraceData.m_arrTraceData = new float[nTraceLength];
                if (bReadOK)
                {
                    for (int j = 0; j < nTraceLength; ++j)
                    {
                        objTraceData.m_arrTraceData[j] = arrTraceData[j];
                    }
                }
                else
                {
                    // A failed read yields a full-length trace filled with the mute amplitude, so
                    // every trace has the same sample count.
                    for (int j = 0; j < nTraceLength; ++j)
                    {
                        objTraceData.m_arrTraceData[j] = m_refSeismicInfo.m_fMuteAmp;
                    }
                }
                addSeismicTrace(objTraceData);
            }

            GW_ComputeHistogram.computeHistogram(this, GW_ComputeHistogram.DefaultSegments, ref m_refHistogramData);

            return true;
        }

        /// <summary>
        /// Resets the open flag so that the next read reopens the reader; also called by Dispose
        /// and the finalizer.
        /// </summary>
        public void closeCubeReader()
        {
            m_refCubereader.close();
            m_bOpenCubeReader = false;
        }
    }
}

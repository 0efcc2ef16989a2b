/*
 * Manages the prestack seismic gathers of one dataset. It keeps a list of gathers and a dictionary
 * from (inline, xline) points to list positions, a reader that opens the dataset by ID and path
 * and reads single gathers, and derived values such as an amplitude RMS and a histogram. Gathers
 * along a path are loaded either directly or on a BackgroundWorker behind a modal progress dialog.
 * Both routes reuse gathers already held, read the rest, replace the list and dictionary together
 * and recompute the histogram. setSeismicInfo with a different ID or path closes the reader and
 * drops cached gathers, and the reader reopens on the next read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GW_Util;
using System.ComponentModel;
using System.Drawing;

namespace GW_Model
{
    public class GW_PrestackSeismic : GW_Data
    {
        #region private member
        protected GW_Util.gw_prestack_seismic_info m_refPreSeismicInfo = new gw_prestack_seismic_info();
        protected List<GW_PRESTACK_GATHER_DATA> m_lstGatherData = new List<GW_PRESTACK_GATHER_DATA>();
        /// <summary>
        /// Path points passed from readPathLineGatherData to the worker's readGatherData(). Each
        /// Point carries the inline in X and the xline in Y.
        /// </summary>
        protected List<Point> m_lstCdpPoint = new List<Point>();
        /// <summary>
        /// Must stay in step with m_lstGatherData: each key maps to the position of its gather in
        /// that list.
        /// </summary>
        protected Dictionary<Point, int> m_dicBinidAndGatherIndex = new Dictionary<Point, int>();
        /// <summary>
        /// Root-mean-square amplitude. setSeismicInfo and calculateMinMaxValue keep it non-zero by
        /// replacing 0 with 1.
        /// </summary>
        protected float m_fMeanSquare = 0.8f;
        private PlantFormInterfracForCSharpDll.PreseisReaderIOForCPlus m_refPreseisReader = new PlantFormInterfracForCSharpDll.PreseisReaderIOForCPlus();
        /// <summary>
        /// Tracks whether m_refPreseisReader has a dataset open. readGatherData opens one on demand
        /// while this is false.
        /// </summary>
        private bool m_bOpenCubeReader;
        private GW_Histogram m_refHistogramData = new GW_Histogram();

        private GW_ProgressBar_Form m_refProgressBarForm;
        private BackgroundWorker m_refProgressWorker = new BackgroundWorker();
        #endregion

        public string Type
        {
            get;
            set;
        }

        public GW_PrestackSeismic()
        {
            

            // Defaults to one gather per frame until setTraceNumPerFrame changes it.
            m_refPreSeismicInfo.m_nTraceNumPerFrame = 1;
            // The worker handlers are wired once here. readPathLineGatherData only sets the worker
            // flags and starts it.
            m_refProgressWorker.DoWork += new DoWorkEventHandler(m_refProgressWorker_DoWork);
            m_refProgressWorker.ProgressChanged += new ProgressChangedEventHandler(m_refProgressWorker_ProgressChanged);
            m_refProgressWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_refProgressWorker_RunWorkerCompleted);
        }
        /// <summary>
        /// The finalizer and Dispose both call closeCubeReader, so close may reach the reader twice
        /// for one object.
        /// </summary>
        ~GW_PrestackSeismic()
        {
            closeCubeReader();
        }

        public override void Dispose()
        {
            closeCubeReader();
        }

        #region  backgroundworker
        /// <summary>
        /// Closing the modal progress dialog ends the ShowDialog call that is blocking in
        /// readPathLineGatherData.
        /// </summary>
        void m_refProgressWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (m_refProgressBarForm != null)
            {
                m_refProgressBarForm.Close();
                m_refProgressBarForm = null;
            }
        }

        void m_refProgressWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (m_refProgressBarForm != null)
            {
                m_refProgressBarForm.setValue(e.ProgressPercentage);
            }
        }

        /// <summary>
        /// DoWork runs on a background thread, so all of readGatherData(), including the histogram
        /// step, runs off the UI thread.
        /// </summary>
        void m_refProgressWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            readGatherData();
        }
        #endregion

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="strSortMethod"></param>
        public void sortGather(string strSortMethod)
        {
            // Each gather sorts itself by the given method name. The list order and the dictionary
            // are left as they are.
            for (int i = 0; i < m_lstGatherData.Count; i++)
            {
                m_lstGatherData[i].sortGather(strSortMethod);
            }
        }

        public List<GW_PRESTACK_GATHER_DATA> GatherData
        {
            get { return m_lstGatherData; }
        }
        public GW_Util.gw_prestack_seismic_info SeismicInfo
        {
            get
            {
                return m_refPreSeismicInfo;
            }
        }
        /// <summary>
        /// 设置每帧显示多少个道集
        /// </summary>
        /// <param name="nTrace"></param>
        public void setTraceNumPerFrame(int nTrace)
        {
            m_refPreSeismicInfo.m_nTraceNumPerFrame = nTrace;
        }
        public void clearGatherData()
        {
            m_lstGatherData.Clear();
            m_dicBinidAndGatherIndex.Clear();
        }
        public void addGatherData(GW_PRESTACK_GATHER_DATA refGather)
        {
            m_lstGatherData.Add(refGather);
            // The key is (inline, xline) and the value is the new last index. A point already
            // present makes Dictionary.Add throw ArgumentException.
            m_dicBinidAndGatherIndex.Add(new Point(refGather.m_nInLine, refGather.m_nXLine), m_lstGatherData.Count - 1);
        }
        public int getGatherIndexByBinid(Point objBinid)
        {
            // Returns -1 when no gather is held for the point.
            if (m_dicBinidAndGatherIndex.Keys.Contains(objBinid))
            {
                return m_dicBinidAndGatherIndex[objBinid];
            }
            return -1;
        }
        public int getGatherCount()
        {
            return m_lstGatherData.Count;
        }
        public GW_Histogram getHistogramData()
        {
            return m_refHistogramData;
        }
        public void setSeismicInfo(GW_Util.gw_prestack_seismic_info objInfo)
        {
            // A new ID or path means different data, so the open reader and the cached gathers are
            // discarded. Otherwise the cached gathers stay and only the info is replaced.
            if (objInfo.m_nID != m_refPreSeismicInfo.m_nID || objInfo.m_strPath != m_refPreSeismicInfo.m_strPath)
            {
                // 地震数据发生变化
                closeCubeReader();
                clearGatherData();
            }
            m_refPreSeismicInfo = objInfo;
            // RMS of the two amplitude limits: min -3 and max 4 give sqrt((9 + 16) / 2) =
            // sqrt(12.5) ≈ 3.54. Limits that are both 0 give 0, which is replaced by 1.
            m_fMeanSquare = (float)Math.Sqrt((m_refPreSeismicInfo.m_fMinAmp * m_refPreSeismicInfo.m_fMinAmp + m_refPreSeismicInfo.m_fMaxAmp * m_refPreSeismicInfo.m_fMaxAmp) / 2);
            if (m_fMeanSquare == 0)
            {
                m_fMeanSquare = 1;
            }
        }
        public gw_prestack_seismic_info getSeismicInfo()
        {
            return m_refPreSeismicInfo;
        }
        public void setSeismicStartTime(float fStartTime)
        {
            m_refPreSeismicInfo.m_fStartZ = fStartTime;
        }
        public float getSeismicStartTime()
        {
            return m_refPreSeismicInfo.m_fStartZ;
        }
        public void setSeismicSampleRate(float fSampleRate)
        {
            m_refPreSeismicInfo.m_fZInc = fSampleRate;
        }
        public float getSeismicSampleRate()
        {
            return m_refPreSeismicInfo.m_fZInc;
        }

        public int getSeismicSampleNumber()
        {
            // Inclusive sample count over the Z range, truncated by the cast: start 0, end 1000
            // and step 2 give 1000 / 2 + 1 = 501.
            return (int)((m_refPreSeismicInfo.m_fEndZ - m_refPreSeismicInfo.m_fStartZ) / m_refPreSeismicInfo.m_fZInc + 1);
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
        /// Scans every sample of every gather held. Min and max are seeded from sample 0 of trace 0
        /// of the first gather, and the RMS uses only non-zero samples. Samples 0, 3 and -4 give
        /// min -4, max 3 and RMS sqrt((9 + 16) / 2) ≈ 3.54, because the zero is skipped. With no
        /// non-zero samples the RMS falls back to 1.
        /// </summary>
        public void calculateMinMaxValue()
        {
            int nValidCount = 0;
            float fAmp = 0;
            // The sum of squares is accumulated in double, so the running total is not held at
            // float precision.
            double dAmp = 0;
            for (int e = 0; e < m_lstGatherData.Count; e++)
            {
                GW_PRESTACK_GATHER_DATA refGather = m_lstGatherData[e];
                for (int t = 0; t < refGather.m_nTraceCount; t++)
                            {
                                for (int i = 0; i < refGather.m_nSampleCount; i++)
                                {
                                    fAmp = refGather.m_arrGatherData[t, i];
                                    if (e == 0 && t == 0 && i == 0)
                                    {
                                        m_refPreSeismicInfo.m_fMinAmp = fAmp;
                                        m_refPreSeismicInfo.m_fMaxAmp = fAmp;
                                    }
                                    else
                                    {
                                        if (fAmp < m_refPreSeismicInfo.m_fMinAmp)
                                        {
                                            m_refPreSeismicInfo.m_fMinAmp = fAmp;
                                        }
                                        if (fAmp > m_refPreSeismicInfo.m_fMaxAmp)
                                        {
                                            m_refPreSeismicInfo.m_fMaxAmp = fAmp;
                                        }
                                    }
                                    if (fAmp * fAmp != 0)
                                    {
                                        dAmp = dAmp + fAmp * fAmp;
                                        nValidCount++;
                                    }
                    }
                        }
            }
            if (nValidCount > 0)
            {
                m_fMeanSquare = (float)Math.Sqrt(dAmp / nValidCount);
            }
            else
            {
                m_fMeanSquare = 1;
            }

            if (m_fMeanSquare == 0)
            {
                m_fMeanSquare = 1;
            }
        }
        public void computeHistogram()
        {
            GW_ComputeHistogram.computeHistogram(this, GW_ComputeHistogram.DefaultSegments, ref m_refHistogramData);
        }

        #region 连接数据
        public bool openCubeReader()
        {
            // Any earlier connection is closed first. The dataset ID is passed to the reader as a
            // string, together with the path.
            closeCubeReader();
            m_bOpenCubeReader = m_refPreseisReader.open(m_refPreSeismicInfo.m_nID.ToString(), m_refPreSeismicInfo.m_strPath);
            return m_bOpenCubeReader;
        }
        public bool readGatherData(int nInLine, int nXLine, ref GW_PRESTACK_GATHER_DATA refGatherData)
        {
            if (refGatherData == null)
            {
                return false;
            }
            // The reader is opened on first use. If opening fails, the call returns false without
            // touching refGatherData.
            if (!m_bOpenCubeReader)
            {
                m_bOpenCubeReader = openCubeReader();
            }
            if (!m_bOpenCubeReader)
            {
                return false;
            }
            // The reader fills the sample array, the trace and sample counts and the trace info
            // through ref. Inline, xline and m_bValid are set afterwards whatever the outcome, so
            // a failed read leaves the gather marked invalid.
            bool bRead = m_refPreseisReader.readPreseismicGatherData(nInLine, nXLine, ref refGatherData.m_arrGatherData, ref refGatherData.m_nTraceCount, ref refGatherData.m_nSampleCount, ref refGatherData.m_arrTraceInfo);
            refGatherData.m_nInLine = nInLine;
            refGatherData.m_nXLine = nXLine;
            refGatherData.m_bValid = bRead;
            return bRead;
        }
        public bool readPathLineGatherData(List<Point> lstPath, bool bBackgroundWork)
        {
            // Background route: the path is copied into m_lstCdpPoint for the worker, and the
            // dialog range runs from 0 to the point count to match the raw index reported per
            // point. ShowDialog blocks until the completion handler closes the dialog. The method
            // returns true even if the load was cancelled.
            if (bBackgroundWork)
            {
                m_lstCdpPoint.Clear();
                m_lstCdpPoint.AddRange(lstPath);
                m_refProgressBarForm = new GW_ProgressBar_Form();
                m_refProgressBarForm.addMessage("Read Seismic Data ...");
                m_refProgressBarForm.setRange(0, m_lstCdpPoint.Count);
                m_refProgressWorker.WorkerReportsProgress = true;
                m_refProgressWorker.WorkerSupportsCancellation = true;
                m_refProgressWorker.RunWorkerAsync();
                m_refProgressBarForm.ShowDialog();

                return true;
            }
            else
            {
                // Direct route: a new list and dictionary are built, so gathers already held for
                // path points are reused by reference and gathers off the path are dropped. Failed
                // reads are logged and skipped, which keeps the indices compact. For path A, B, C
                // with A cached and B failing, the list is [A, C] with A→0 and C→1. A point
                // repeated in lstPath makes Dictionary.Add throw.
                List<GW_PRESTACK_GATHER_DATA> lstGatherData = new List<GW_PRESTACK_GATHER_DATA>();
                Dictionary<Point, int> dicBinidAndGatherIndex = new Dictionary<Point, int>();
                bool bRead = false;
                for (int i = 0; i < lstPath.Count; i++)
                {
                    if (m_dicBinidAndGatherIndex.Keys.Contains(lstPath[i]))
                    {
                        dicBinidAndGatherIndex.Add(lstPath[i], lstGatherData.Count);
                        lstGatherData.Add(m_lstGatherData[m_dicBinidAndGatherIndex[lstPath[i]]]);
                    }
                    else
                    {
                        GW_PRESTACK_GATHER_DATA refGather = new GW_PRESTACK_GATHER_DATA();
                        bRead = readGatherData(lstPath[i].X, lstPath[i].Y, ref refGather);
                        if (bRead)
                        {
                            dicBinidAndGatherIndex.Add(lstPath[i], lstGatherData.Count);
                            lstGatherData.Add(refGather);
                        }
                        else
                        {
                            Console.Write(string.Format("read gather data failed:{0:d}->{1:d}\n", lstPath[i].X, lstPath[i].Y));
                        }
                    }
                }
                // The list and dictionary are swapped together so lookups stay consistent, and
                // then the histogram is rebuilt from the new gathers.
                m_lstGatherData = lstGatherData;
                m_dicBinidAndGatherIndex = dicBinidAndGatherIndex;
                // compute histogram;
                GW_ComputeHistogram.computeHistogram(this, GW_ComputeHistogram.DefaultSegments, ref m_refHistogramData);
            }
            return true;
        }
        public bool readGatherData()
        {
            List<GW_PRESTACK_GATHER_DATA> lstGatherData = new List<GW_PRESTACK_GATHER_DATA>();
            Dictionary<Point, int> dicBinidAndGatherIndex = new Dictionary<Point, int>();
            bool bRead = false;
            for (int i = 0; i < m_lstCdpPoint.Count; i++)
            {
                // Reports the point index, not a percentage, which matches the 0-to-count range
                // set on the dialog.
                m_refProgressWorker.ReportProgress(i);
                // On cancel the loop stops, but the gathers read so far still replace the old list
                // below, leaving a partial set.
                if (m_refProgressBarForm != null && m_refProgressBarForm.wasCanceled())
                {
                    m_refProgressWorker.CancelAsync();
                    break;
                }
                // Uses the same reuse-or-read logic as the direct route of readPathLineGatherData.
                if (m_dicBinidAndGatherIndex.Keys.Contains(m_lstCdpPoint[i]))
                {
                    dicBinidAndGatherIndex.Add(m_lstCdpPoint[i], lstGatherData.Count);
                    lstGatherData.Add(m_lstGatherData[m_dicBinidAndGatherIndex[m_lstCdpPoint[i]]]);
                }
                else
                {
                    GW_PRESTACK_GATHER_DATA refGather = new GW_PRESTACK_GATHER_DATA();
                    bRead = readGatherData(m_lstCdpPoint[i].X, m_lstCdpPoint[i].Y, ref refGather);
                    if (bRead)
                    {
                        dicBinidAndGatherIndex.Add(m_lstCdpPoint[i], lstGatherData.Count);
                        lstGatherData.Add(refGather);
                    }
                    else
                    {
                        Console.Write(string.Format("read gather data failed:{0:d}->{1:d}\n", m_lstCdpPoint[i].X, m_lstCdpPoint[i].Y));
                    }
                }
            }
            m_lstGatherData = lstGatherData;
            m_dicBinidAndGatherIndex = dicBinidAndGatherIndex;
            // compute histogram;
            GW_ComputeHistogram.computeHistogram(this, GW_ComputeHistogram.DefaultSegments, ref m_refHistogramData);

            return true;
        }
        public void closeCubeReader()
        {
            // Clearing the flag makes the next readGatherData reopen the dataset.
            m_refPreseisReader.close();
            m_bOpenCubeReader = false;
        }
        #endregion
    }
}

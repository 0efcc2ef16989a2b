/*
 * Holds all the data loaded for one well and loads its parts from the database through
 * GW_DatabaseAdapter.instance(). The parts are header, deviation path, time-depth table, log list,
 * tops and conclusion names, alongside seismic traces, gathers and horizons. Every read method
 * keys on m_refWellHeader.Header.m_nID, so the header must be filled before any of them is called.
 * computeSynthetic builds an impedance log from an AC or DT log once, caches it, and passes it
 * with the current wavelet, time-depth and deviation to GW_SynCompute. exactTraceNearWell uses the
 * same deviation and current time-depth to fill m_refTraceNearWell from m_refSeismicTrace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using GW_Util;
namespace GW_Model
{
    public class GW_Well : GW_Data
    {
        /// <summary>
        /// Impedance log filled by reference in prepareComputeSynthetic and reused by every later
        /// computeSynthetic call while m_bSynPrepared is true.
        /// </summary>
        protected GW_WellLog m_refIMPLogForSyn = new GW_WellLog();
        public GW_WellHeader m_refWellHeader;
        public GW_WellDeviation m_refWellDeviation;
        /// <summary>
        /// Filled by the first readTimeDepthData call; the ID of its first entry becomes
        /// m_nOriTimeDepthID.
        /// </summary>
        private List<gw_time_depth_info> m_lstTimeDepthInfo;
        public GW_TimeDepth m_refOriTimeDepth;
        /// <summary>
        /// -1 means no time-depth table has been chosen yet, which makes readTimeDepthData fetch
        /// the list and take its first entry.
        /// </summary>
        public int m_nOriTimeDepthID;
        /// <summary>
        /// Not created by the constructor, so it stays null until assigned from outside;
        /// computeSynthetic passes it on as the wavelet.
        /// </summary>
        public GW_Wavelet m_refCurrWavelet;
        public List<GW_WellLog> m_lstWellLog;
        public GW_Seismic m_refSynTrace;
        public GW_Seismic m_refTraceNearWell;
        public GW_Seismic m_refSeismicTrace; 
        public Dictionary<string,GW_PrestackSeismic> m_dicForwardGather;//此集合如果要在整个模型树中可见，则每一个地震道检视窗口都对应一个集合，目前主窗口中此集合与地震道检视窗口相关联
        public GW_PrestackSeismic m_refPrestckSeismicTrace;
        public GW_PrestackSeismic m_refSortedPrestackSeismicTrace;
        public GW_WellTops m_refWellTops;
        public List<GW_WellConclusionData> m_lstWellConclusionData;
        public GW_WellConclusionClass m_refWellConclusionClass;
        public GW_WellLogImage m_refWellLogImage;
        public GW_WellCoreWafer m_refWellCoreWafer;
        public int m_nCurrTimeDepthIndex;

        public List<GW_Horizon> m_lstPicksetHorizon;
        public GW_Horizon m_refForwardTopHorizon;
        public GW_Horizon m_refForwardBottomHorizon;
        public GW_Horizon m_refPrestackGatherTopHorizon;
        public GW_Horizon m_refPrestackGatherBottomHorizon;
        public List<GW_TimeDepth> m_lstCalibrateTimeDepth;
        /// <summary>
        /// Not created by the constructor; computeSynthetic and exactTraceNearWell both read it, so
        /// a caller must set it before calling either.
        /// </summary>
        public GW_TimeDepth m_refCurrTimeDepth;
        public float m_fCorr;

        /// <summary>
        /// Starts false and is set true only after prepareComputeSynthetic succeeds. Nothing in
        /// this class resets it, so later changes to m_lstWellLog do not re-derive the cached
        /// impedance log.
        /// </summary>
        protected bool m_bSynPrepared;

        /// <summary>
        /// Creates every list and object field, so the null checks in the lookup methods only
        /// matter if a public field is later set to null.
        /// </summary>
        public GW_Well()
        {            
            // for data member.
            m_refWellHeader = new GW_WellHeader();
            m_refWellDeviation = new GW_WellDeviation();
            m_lstTimeDepthInfo = new List<gw_time_depth_info>();
            m_refOriTimeDepth = new GW_TimeDepth();
            m_nOriTimeDepthID = -1;
            m_lstWellLog = new List<GW_WellLog>();
            m_refSynTrace = new GW_Seismic();
            m_refTraceNearWell = new GW_Seismic();
            m_refSeismicTrace = new GW_Seismic();
            m_dicForwardGather = new Dictionary<string, GW_PrestackSeismic>();
            m_refPrestckSeismicTrace = new GW_PrestackSeismic();
            m_refSortedPrestackSeismicTrace = new GW_PrestackSeismic();
            m_refWellTops = new GW_WellTops();
            m_lstWellConclusionData = new List<GW_WellConclusionData>();
            // Taken from instance(), so every well holds the same conclusion class object rather
            // than its own.
            m_refWellConclusionClass = GW_WellConclusionClass.instance();
            m_refWellLogImage = new GW_WellLogImage();
            m_refWellCoreWafer = new GW_WellCoreWafer();

            m_lstPicksetHorizon = new List<GW_Horizon>();

            m_refForwardTopHorizon = new GW_Horizon();
            // Top horizons are drawn red and bottom horizons blue, for both the forward pair and
            // the prestack gather pair.
            m_refForwardTopHorizon.setHorizonColor(Color.Red);
            m_refForwardBottomHorizon = new GW_Horizon();
            m_refForwardBottomHorizon.setHorizonColor(Color.Blue);

            m_refPrestackGatherTopHorizon = new GW_Horizon();
            m_refPrestackGatherTopHorizon.setHorizonColor(Color.Red);
            m_refPrestackGatherBottomHorizon = new GW_Horizon();
            m_refPrestackGatherBottomHorizon.setHorizonColor(Color.Blue);

            m_lstCalibrateTimeDepth = new List<GW_TimeDepth>();
            
        }

        //get all log's [fTop,fBottom]
        public bool getAllLogDepthRange(ref float fTop, ref float fBottom)
        {
            // Zeroed before the checks, so a false return still leaves both outputs at 0.
            fTop = 0.0f;
            fBottom = 0.0f;
            if (null == m_lstWellLog)
            {
                return false;
            }
            if (0 == m_lstWellLog.Count)
            {
                return false;
            }
            for (int i = 0; i < m_lstWellLog.Count; i++)
            {
                // The first log seeds the range and later logs only widen it. For example, logs
                // spanning 1000–1500 and 900–1400 give fTop 900 and fBottom 1500.
                if (0 == i)
                {
                    fTop = m_lstWellLog[i].getWellLogInfo().m_fTopDepth;
                    fBottom = m_lstWellLog[i].getWellLogInfo().m_fBaseDepth;
                }
                else
                {
                    if (m_lstWellLog[i].getWellLogInfo().m_fTopDepth < fTop)
                    {
                        fTop = m_lstWellLog[i].getWellLogInfo().m_fTopDepth;
                    }
                    if (m_lstWellLog[i].getWellLogInfo().m_fBaseDepth > fBottom)
                    {
                        fBottom = m_lstWellLog[i].getWellLogInfo().m_fBaseDepth;
                    }
                }
            }
            return true;
        }
        //find log
        public GW_WellLog findWellLog(string strName, GW_CaseSensitivity enumCaseSensitivity = GW_CaseSensitivity.GW_CaseSensitive)
        {
            if (null == m_lstWellLog)
            {
                return null;
            }
            if (0 == m_lstWellLog.Count)
            {
                return null;
            }
            for (int i = 0; i < m_lstWellLog.Count; i++)
            {
                if (GW_CaseSensitivity.GW_CaseSensitive == enumCaseSensitivity)
                {
                    if (m_lstWellLog[i].name() == strName)
                    {
                        return m_lstWellLog[i];
                    }
                }
                else
                {
                    if (m_lstWellLog[i].name().ToLower() == strName.ToLower())
                    {
                        return m_lstWellLog[i];
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Matches on the ID stored in each log's info record and returns the first hit, or null.
        /// </summary>
        public GW_WellLog findWellLog(int nID)
        {
            if (null == m_lstWellLog)
            {
                return null;
            }
            if (0 == m_lstWellLog.Count)
            {
                return null;
            }
            for (int i = 0; i < m_lstWellLog.Count; i++)
            {
                if (m_lstWellLog[i].getWellLogInfo().m_nID == nID)
                {
                    return m_lstWellLog[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Type and name must both match exactly, with case-sensitive comparison; the first such
        /// entry is returned.
        /// </summary>
        public GW_WellConclusionData findWellConclusionData(string strType, string strName)
        {
            if (null == m_lstWellConclusionData)
            {
                return null;
            }
            if (0 == m_lstWellConclusionData.Count)
            {
                return null;
            }
            for (int i = 0; i < m_lstWellConclusionData.Count; i++)
            {
                if ((m_lstWellConclusionData[i].type() == strType) && (m_lstWellConclusionData[i].name() == strName))
                {
                    return m_lstWellConclusionData[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Reads only the deviation. readWellDeviationData returns true on every path, so this also
        /// returns true.
        /// </summary>
        public bool readWellData()
        {
            bool bRtn = this.readWellDeviationData();
            if (false == bRtn)
            {
                return false;
            }
            return true;
        }
        public bool readWellDeviationData()
        {
            bool blRtn = false;
            // m_refWellDeviation is passed by reference, so the adapter can replace the object
            // this field points to.
            blRtn = GW_DatabaseAdapter.instance().getWellDeviation(m_refWellHeader.Header.m_nID, ref m_refWellDeviation);
            if (false == blRtn)
            {
                // When the database has no deviation, a vertical path is built from the header:
                // both points sit at the header X and Y, with MD equal to TVD. For example, datum
                // 10 and final TD 3000 give points (X, Y, 10, 10) and (X, Y, 3000, 3000).
                m_refWellDeviation.setMinTVD(m_refWellHeader.Header.m_fDatum);
                m_refWellDeviation.setMaxTVD(m_refWellHeader.Header.m_fFinalTD);
                m_refWellDeviation.setMinMD(m_refWellHeader.Header.m_fDatum);
                m_refWellDeviation.setMaxMD(m_refWellHeader.Header.m_fFinalTD);
                // A struct local, so each addWellDeviation call receives a copy and the same
                // variable can be refilled for the second point.
                gw_well_deviation_data objDeviationData;
                objDeviationData.m_fX = m_refWellHeader.Header.m_fX;
                objDeviationData.m_fY = m_refWellHeader.Header.m_fY;
                objDeviationData.m_fMD = m_refWellHeader.Header.m_fDatum;
                objDeviationData.m_fTVD = m_refWellHeader.Header.m_fDatum;
                m_refWellDeviation.addWellDeviation(objDeviationData);
                objDeviationData.m_fX = m_refWellHeader.Header.m_fX;
                objDeviationData.m_fY = m_refWellHeader.Header.m_fY;
                objDeviationData.m_fMD = m_refWellHeader.Header.m_fFinalTD;
                objDeviationData.m_fTVD = m_refWellHeader.Header.m_fFinalTD;
                m_refWellDeviation.addWellDeviation(objDeviationData);
            }
            // The deviation is named after the well on both the database path and the fallback
            // path.
            m_refWellDeviation.setName(m_refWellHeader.name());
            return true;
        }
        public bool readTimeDepthData()
        {
            bool blRtn = false;
            gw_time_depth_info objTimeDepthInfo = new gw_time_depth_info();
            // The first call looks up the list of tables and remembers the first table's ID. Later
            // calls re-read the info for that remembered ID only.
            if (-1 == m_nOriTimeDepthID)
            {
                blRtn = GW_DatabaseAdapter.instance().getTimeDepthInfo(m_refWellHeader.Header.m_nID, ref m_lstTimeDepthInfo);
                if (false == blRtn)
                {
                    return blRtn;
                }

                m_nOriTimeDepthID = m_lstTimeDepthInfo[0].m_nID;
                //[IMPORTANT]由于information参数为引用传递，所以函数调用时要变量初始化，并保证变量不断因为释放而引起程序出错
                objTimeDepthInfo = m_lstTimeDepthInfo[0];
            }
            else
            {
                blRtn = GW_DatabaseAdapter.instance().getTimeDepthInfo(m_refWellHeader.Header.m_nID, m_nOriTimeDepthID, ref objTimeDepthInfo);
                if (false == blRtn)
                {
                    return blRtn;
                }
            }
            List<gw_time_depth_data> lstTimeDepthData = new List<gw_time_depth_data>();
            // Both branches end here with the same ID, so the data rows always belong to the info
            // just read.
            blRtn = GW_DatabaseAdapter.instance().getTimeDepth(m_refWellHeader.Header.m_nID, m_nOriTimeDepthID, ref lstTimeDepthData);
            if (false == blRtn)
            {
                return blRtn;
            }
            // m_refOriTimeDepth is updated only after both database reads succeed, so any failure
            // leaves its previous contents in place.
            m_refOriTimeDepth.setTimeDepthInfo(objTimeDepthInfo);
            m_refOriTimeDepth.setTimeDepth(lstTimeDepthData);
            return blRtn;
        }
        public bool readWellTopsData()
        {
            bool blRtn = false;
            List<gw_well_top_data> lstWellTop = new List<gw_well_top_data>();
            blRtn = GW_DatabaseAdapter.instance().getWellTops(m_refWellHeader.Header.m_nID, ref lstWellTop);
            if (false == blRtn)
            {
                return blRtn;
            }

            // Cleared only after a successful read, so a failed read keeps the previously loaded
            // tops.
            m_refWellTops.clearTops();

            for (int i = 0; i < lstWellTop.Count; i++)
            {
                m_refWellTops.addTops(lstWellTop[i]);
            }

            // Fixed display name for the tops object, independent of the well name.
            m_refWellTops.setName("井分层");

            return true;
        }
        public bool readWellLogInfo()
        {
            bool blRtn = false;
            List<gw_well_log_info> lstWellInfo = new List<gw_well_log_info>();
            blRtn = GW_DatabaseAdapter.instance().getWellLogInfo(m_refWellHeader.Header.m_nID, ref lstWellInfo);
            if (false == blRtn)
            {
                return blRtn;
            }
            //refresh well log info

            m_lstWellLog.Clear();
            //[update data information]
            for (int j = 0; j < lstWellInfo.Count; j++)
            {
                // The list was cleared just above, so the previous GW_WellLog objects are dropped.
                // Each info record becomes a new log named after its m_strName.
                GW_WellLog tempWellLog = new GW_WellLog();
                tempWellLog.setWellLogInfo(lstWellInfo[j]);
                tempWellLog.setName(lstWellInfo[j].m_strName);
                m_lstWellLog.Add(tempWellLog);
            }
            return true;
        }
        public bool readConclusionInfo()
        {
            List<string> lstConclusionName = new List<string>();
            // The list is cleared only when the name read succeeds. Each entry then holds only the
            // well ID and a name.
            if (true == GW_DatabaseAdapter.instance().getConclusionName(m_refWellHeader.Header.m_nID, ref lstConclusionName))
            {
                m_lstWellConclusionData.Clear();
                for (int i = 0; i < lstConclusionName.Count; i++)
                {
                    GW_WellConclusionData conclusion = new GW_WellConclusionData();
                    conclusion.setWellID(m_refWellHeader.Header.m_nID);
                    conclusion.setName(lstConclusionName[i]);
                    m_lstWellConclusionData.Add(conclusion);
                }
                // A successful read that yields no names still returns false, and in that case the
                // list has already been emptied.
                if (m_lstWellConclusionData.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        public bool prepareComputeSynthetic()
        {
            // get IMP log
            GW_WellLog refDTLog = null;
            // The first log named exactly "AC" or "DT" (case-sensitive) is taken as the sonic
            // source; any later match is ignored.
            int nIndex = 0;
            for (nIndex = 0; nIndex < m_lstWellLog.Count; nIndex++)
            {
                if (m_lstWellLog[nIndex].name() == "AC" || m_lstWellLog[nIndex].name() == "DT")
                {
                    refDTLog = m_lstWellLog[nIndex];
                    break;
                }
            }
            if (null == refDTLog)
            {
                return false;
            }
            // compute vel log
            GW_WellLog refVel = new GW_WellLog();
            // The chain runs sonic to velocity to density to impedance. Any failing step returns
            // false, which leaves m_bSynPrepared false so the next computeSynthetic call retries
            // the whole chain.
            if (false == GW_WellLogProcess.createVELLog(refDTLog, ref refVel))
            {
                return false;
            }
            // compute rho
            GW_WellLog refDEN = new GW_WellLog();
            // Density is derived from velocity with the fixed parameters 0.31 and 0.25.
            if (false == GW_WellLogProcess.createRHOBLog(refVel, 0.31f, 0.25f, ref refDEN))
            {
                return false;
            }
            // compute IMP log
            if (false == GW_WellLogProcess.createIMPLog(refVel, refDEN, ref m_refIMPLogForSyn))
            {
                return false;
            }
            return true;
        }
        public bool computeSynthetic()
        {
            // Preparation runs lazily on the first successful call only; later calls reuse
            // m_refIMPLogForSyn.
            if (false == m_bSynPrepared)
            {
                if (false == prepareComputeSynthetic())
                {
                    return false;
                }
                m_bSynPrepared = true;
            }
            // compute synthetic
            if (false == GW_SynCompute.createSyn(m_refIMPLogForSyn, m_refCurrWavelet, m_refCurrTimeDepth, m_refWellDeviation, ref m_refSynTrace))
            {
                return false;
            }
            // m_strDataName comes from the GW_Data base, so the trace name is the well's data name
            // plus a fixed suffix.
            m_refSynTrace.setName(m_strDataName + "合成记录");
            return true;
        }
        public bool exactTraceNearWell()
        {
            // Depends on m_refCurrTimeDepth and m_refSeismicTrace being set up by the caller. The
            // result goes by reference into m_refTraceNearWell and is renamed only on success.
            if (false == GW_ExactTraceNearWell.exactTraceNearWell(m_refSeismicTrace, m_refWellDeviation, m_refCurrTimeDepth, ref m_refTraceNearWell))
            {
                return false;
            }
            m_refTraceNearWell.setName(m_strDataName + "井旁道");
            return true;
        }
    }
}

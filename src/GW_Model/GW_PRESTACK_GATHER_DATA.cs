/*
 * Holds one prestack gather: per-trace headers, a sample matrix, its inline and crossline, and a
 * permutation of trace indices. sortGather rewrites only that permutation and leaves headers and
 * samples in stored order, so readers reach traces through m_arrTraceSortIndex. Before sorting,
 * m_nTraceCount must be set, and m_arrTraceInfo must have at least that many entries.
 */
using System.Collections.Generic;
using GW_Util;
using PlantFormInterfracForCSharpDll;

namespace GW_Model
{
    public class GW_PRESTACK_GATHER_DATA
    {
        public bool m_bValid = false;
        public int m_nTraceCount = 0;
        public int m_nSampleCount = 0;
        public GW_PRESTACK_SEISMIC_TRACE_HEADER[] m_arrTraceInfo = null;
        public float[,] m_arrGatherData = null;
        public int m_nInLine = -1;
        public int m_nXLine = -1;
        public int[] m_arrTraceSortIndex = null;
        public bool m_bSorted = false;
        private string m_strSortMethod = GW_PRESTACK_SEISMIC_GATHER_SORT_METHOD.GW_ORIGIN_ORDER;
        public void sortGather(string strSortMethod)
        {
            m_strSortMethod = strSortMethod;            
            // Allocated once and reused, so on later calls it must still hold at least
            // m_nTraceCount entries.
            if (m_arrTraceSortIndex == null)
            {
                m_arrTraceSortIndex = new int[m_nTraceCount];                
            }
            for (int n = 0; n < m_nTraceCount; n++)
            {
                m_arrTraceSortIndex[n] = n;
            }
            // The identity order written above stands as the result when headers are missing or
            // the method is origin order, and m_bSorted is true in both cases.
            m_bSorted = true;
            if (m_arrTraceInfo == null)
            {
                return;
            }
            if (m_strSortMethod == GW_PRESTACK_SEISMIC_GATHER_SORT_METHOD.GW_ORIGIN_ORDER)
            {
                for (int i = 0; i < m_nTraceCount; i++)
                {
                    m_arrTraceSortIndex[i] = i;
                }
                return;
            }
            // Gathers each trace's offset, azimuth and angle as parallel key lists indexed by
            // trace number.
            List<float> lstOffset = new List<float>();
            List<float> lstAzimuth = new List<float>();
            List<float> lstAngle = new List<float>();
            for (int n = 0; n < m_nTraceCount; n++)
            {
                lstOffset.Add(m_arrTraceInfo[n].m_fOffset);
                lstAzimuth.Add(m_arrTraceInfo[n].m_fAzimuth);
                lstAngle.Add(m_arrTraceInfo[n].m_fAngle);
            }
            // Each method names its two keys in order, and that order is passed to setKeyData; a
            // method string matching none of the four branches leaves the identity order.
            GW_SortByTwoKey obSort = new GW_SortByTwoKey();
            if (m_strSortMethod == GW_PRESTACK_SEISMIC_GATHER_SORT_METHOD.GW_OFFSET_GATHER_SORT_BY_OFFSET_AZIMUTH)
            {
                obSort.setKeyData(lstOffset, lstAzimuth);
                obSort.sort(true, true, ref m_arrTraceSortIndex);
            }
            else if (m_strSortMethod == GW_PRESTACK_SEISMIC_GATHER_SORT_METHOD.GW_OFFSET_GATHER_SORT_BY_AZIMUTH_OFFSET)
            {
                obSort.setKeyData(lstAzimuth, lstOffset);
                obSort.sort(true, true, ref m_arrTraceSortIndex);
            }
            else if (m_strSortMethod == GW_PRESTACK_SEISMIC_GATHER_SORT_METHOD.GW_ANGLE_GATHER_SORT_BY_ANGLE_AZIMUTH)
            {
                obSort.setKeyData(lstAngle, lstAzimuth);
                obSort.sort(true, true, ref m_arrTraceSortIndex);
            }
            else if (m_strSortMethod == GW_PRESTACK_SEISMIC_GATHER_SORT_METHOD.GW_ANGLE_GATHER_SORT_BY_AZIMUTH_ANGLE)
            {
                obSort.setKeyData(lstAzimuth, lstAngle);
                obSort.sort(true, true, ref m_arrTraceSortIndex);
            }
        }
    }
}

/*
 * Holds one surface as gridded X, Y, Z and attribute arrays indexed by inline and crossline.
 * readAttrData loads all four grids for the current survey and, when the load succeeds, rebuilds
 * the histogram from the attribute grid. getAttrData reads the grid lazily: if the attribute grid
 * is null it calls readAttrData first. It then maps an inline and crossline number to row and
 * column indices using the minimums and increments in m_refSurfaceInfo.
 */
using System.Windows.Forms;
using GW_Util;

namespace GW_Model
{
    /// <summary>
    /// 地层类
    /// </summary>
    public class GW_Surface : GW_Data
    {
        /// <summary>
        /// 地层信息
        /// </summary>
        public gw_surface_info m_refSurfaceInfo;

        /// <summary>
        /// 地层数据
        /// </summary>
        public double[,] m_refXData = null;

        /// <summary>
        /// 地层数据
        /// </summary>
        public double[,] m_refYData = null;

        /// <summary>
        /// 地层数据
        /// </summary>
        public double[,] m_refZData = null;

        /// <summary>
        /// 地层数据
        /// </summary>
        public float[,] m_refAttrData = null;

        /// <summary>
        /// 直方图数据
        /// </summary>
        private GW_Histogram m_refHistogramData = new GW_Histogram();

        /// <summary>
        /// 构造函数
        /// </summary>
        public GW_Surface()
        {

        }

        /// <summary>
        /// 读取地层数据
        /// </summary>
        public void readAttrData()
        {
            // With no survey set (-1), the attribute grid is nulled, so a later getAttrData will
            // try to read it again.
            if (SurveyID != -1)
            {
                bool bRet = GW_DatabaseAdapter.instance().getSurfaceData(SurveyID, m_refSurfaceInfo.m_nID, ref m_refXData, ref m_refYData, ref m_refZData, ref m_refAttrData);

                if (bRet == false)
                {
                    m_refAttrData = null;
                    return;
                }

                // Grid size comes from the survey range, for example inlines 100 to 200 in steps
                // of 2 give (200-100)/2+1 = 51 rows.
                int nRowCount = (m_refSurfaceInfo.m_nMaxInLine - m_refSurfaceInfo.m_nMinInLine) / m_refSurfaceInfo.m_nInLineInc + 1;
                int nColumnCount = (m_refSurfaceInfo.m_nMaxXLine - m_refSurfaceInfo.m_nMinXLine) / m_refSurfaceInfo.m_nXLineInc + 1;
                // The histogram is rebuilt only after a successful read; on failure, the earlier
                // histogram data is kept.
                GW_ComputeHistogram.computeHistogram(m_refAttrData, nRowCount, nColumnCount, m_refSurfaceInfo.m_fMinValue,
                    m_refSurfaceInfo.m_fMaxValue, m_refSurfaceInfo.m_fInvalidValue, GW_ComputeHistogram.DefaultSegments, ref m_refHistogramData);
            }
            else
            {
                m_refAttrData = null;
            }
        }

        /// <summary>
        /// 获取直方图
        /// </summary>
        /// <returns>直方图</returns>
        public GW_Histogram getHistogramData()
        {
            return m_refHistogramData;
        }

        /// <summary>
        /// 取得地层数据
        /// </summary>
        /// <param name="nInLine">Inline号</param>
        /// <param name="nXLine">Xline号</param>
        /// <param name="fAttr">属性</param>
        /// <returns>true:成功;false:失败</returns>
        public bool getAttrData(int nInLine, int nXLine, ref float fAttr)
        {
            // While the grid is null, every call tries to read it again, and it reports failure
            // with the invalid value when that read still gives nothing.
            if (m_refAttrData == null)
            {
                readAttrData();

                if (m_refAttrData == null)
                {
                    fAttr = m_refSurfaceInfo.m_fInvalidValue;
                    return false;
                }
            }

            // Integer division maps a line to its grid slot, for example inline 150 with minimum
            // 100 and step 2 gives row 25, and inline 151 also gives row 25.
            int nRowIndex = (nInLine - m_refSurfaceInfo.m_nMinInLine) / m_refSurfaceInfo.m_nInLineInc;
            int nColumnIndex = (nXLine - m_refSurfaceInfo.m_nMinXLine) / m_refSurfaceInfo.m_nXLineInc;

            int nRowCount = (m_refSurfaceInfo.m_nMaxInLine - m_refSurfaceInfo.m_nMinInLine) / m_refSurfaceInfo.m_nInLineInc + 1;
            int nColumnCount = (m_refSurfaceInfo.m_nMaxXLine - m_refSurfaceInfo.m_nMinXLine) / m_refSurfaceInfo.m_nXLineInc + 1;
            if (nRowIndex < 0 || nRowIndex >= nRowCount || nColumnIndex < 0 || nColumnIndex >= nColumnCount)
            {
                fAttr = m_refSurfaceInfo.m_fInvalidValue;
                return false;
            }

            fAttr = m_refAttrData[nRowIndex, nColumnIndex];

            // A stored invalid value is passed back in fAttr but reported as false.
            return (fAttr == m_refSurfaceInfo.m_fInvalidValue) ? false : true;
        }
    }
}

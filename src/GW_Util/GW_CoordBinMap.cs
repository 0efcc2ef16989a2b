/*
 * Converts between inline/crossline numbers and map coordinates on an affine grid. setSurveyInfo
 * is expected to run first: it turns distances and azimuths into per-increment X and Y steps used
 * by both ic2xy and xy2ic. Until then all steps are 0 and xy2ic returns false.
 */
using System;

namespace GW_Util
{
    /// <summary>
    /// 工区线道号与大地坐标的相互转换。
    /// 原点(m_fOriX,m_fOriY)为最小线号、最小道号的CDP；
    /// 沿测线（道号增加）方向的方位角为m_fInLineAzi，道间距m_fCdpDistance；
    /// 沿联络线（线号增加）方向的方位角为m_fXLineAzi，线间距m_fLineDistance；方位角自正北顺时针，单位度
    /// </summary>
    public class GW_CoordBinMap
    {
        private gw_survey_info m_objSurveyInfo;
        //线号、道号各增加一个增量时的X、Y增量
        private double m_fInLineDX = 0;
        private double m_fInLineDY = 0;
        private double m_fXLineDX = 0;
        private double m_fXLineDY = 0;

        public void setSurveyInfo(gw_survey_info objInfo)
        {
            m_objSurveyInfo = objInfo;
            double fInLineAzi = objInfo.m_fInLineAzi * Math.PI / 180.0;
            double fXLineAzi = objInfo.m_fXLineAzi * Math.PI / 180.0;
            //道号方向
            m_fXLineDX = objInfo.m_fCdpDistance * Math.Sin(fInLineAzi);
            m_fXLineDY = objInfo.m_fCdpDistance * Math.Cos(fInLineAzi);
            //线号方向
            m_fInLineDX = objInfo.m_fLineDistance * Math.Sin(fXLineAzi);
            m_fInLineDY = objInfo.m_fLineDistance * Math.Cos(fXLineAzi);
        }

        public bool ic2xy(int nInLine, int nXLine, ref float fX, ref float fY)
        {
            if (m_objSurveyInfo.m_nInLineInc == 0 || m_objSurveyInfo.m_nXLineInc == 0)
            {
                return false;
            }
            // fI and fJ count increments from the origin: minimum inline 100, increment 2 and
            // inline 110 give fI 5.
            double fI = (double)(nInLine - m_objSurveyInfo.m_nMinInLine) / m_objSurveyInfo.m_nInLineInc;
            double fJ = (double)(nXLine - m_objSurveyInfo.m_nMinXLine) / m_objSurveyInfo.m_nXLineInc;
            fX = (float)(m_objSurveyInfo.m_fOriX + fI * m_fInLineDX + fJ * m_fXLineDX);
            fY = (float)(m_objSurveyInfo.m_fOriY + fI * m_fInLineDY + fJ * m_fXLineDY);
            return true;
        }

        public bool xy2ic(float fX, float fY, ref float fIC, ref float fXC)
        {
            // Solves the 2x2 system by Cramer's rule; a zero determinant means the two directions
            // are parallel or unset.
            double fDet = m_fInLineDX * m_fXLineDY - m_fXLineDX * m_fInLineDY;
            if (Math.Abs(fDet) < 1e-12)
            {
                return false;
            }
            double fDX = fX - m_objSurveyInfo.m_fOriX;
            double fDY = fY - m_objSurveyInfo.m_fOriY;
            double fI = (fDX * m_fXLineDY - m_fXLineDX * fDY) / fDet;
            double fJ = (m_fInLineDX * fDY - fDX * m_fInLineDY) / fDet;
            //CDP在其面元中间：取最近CDP（按增量计）的线道号加半个号，整数部分即该CDP的线道号（调用方取整）
            fIC = (float)(m_objSurveyInfo.m_nMinInLine + Math.Floor(fI + 0.5) * m_objSurveyInfo.m_nInLineInc + 0.5);
            fXC = (float)(m_objSurveyInfo.m_nMinXLine + Math.Floor(fJ + 0.5) * m_objSurveyInfo.m_nXLineInc + 0.5);
            return true;
        }

        // 线道号坐标（xy2ic的结果，CDP在其面元中间）取最近的CDP线道号（按增量计），增量大于1时也不出现不存在的线道号
        public static int nearestLine(double fLine, int nMinLine, int nLineInc)
        {
            return nMinLine + (int)Math.Floor((fLine - 0.5 - nMinLine) / nLineInc + 0.5) * nLineInc;
        }
    }
}

/*
 * Projects a point onto the infinite line through two reference points and converts the foot of
 * the projection into a trace number by interpolating between the traces given for the two ends.
 * setReflinePoint must be called first, because the default points coincide and make every
 * projection fail.
 */
using System;
using System.Drawing;

namespace GW_Util
{
    /// <summary>
    /// 点到参考线的法线投影：投影位置换算为参考线上的道序号
    /// </summary>
    public class GW_Projection
    {
        private PointF m_objStart = new PointF(0, 0);
        private PointF m_objEnd = new PointF(0, 0);
        private int m_nStartTrace = 0;
        private int m_nEndTrace = 0;

        public void setReflinePoint(PointF xyStart, PointF xyEnd, int nStartTrace, int nEndTrace)
        {
            m_objStart = xyStart;
            m_objEnd = xyEnd;
            m_nStartTrace = nStartTrace;
            m_nEndTrace = nEndTrace;
        }

        /// <summary>
        /// fProjValue：投影点对应的道序号（可带小数）；fDistance：点到参考线的垂直距离
        /// </summary>
        public bool findProjectionValue(PointF pt, ref float fProjValue, ref float fDistance)
        {
            double dDX = m_objEnd.X - m_objStart.X;
            double dDY = m_objEnd.Y - m_objStart.Y;
            double dLen2 = dDX * dDX + dDY * dDY;
            // A zero-length reference line has no direction, so false is returned and both ref
            // outputs keep their values.
            if (dLen2 <= 0)
            {
                return false;
            }

            double dPX = pt.X - m_objStart.X;
            double dPY = pt.Y - m_objStart.Y;
            // dT is the projection's fraction along the line from start to end: 0 at the start, 1
            // at the end, and outside 0 to 1 beyond the ends, where the trace number extrapolates.
            double dT = (dPX * dDX + dPY * dDY) / dLen2;
            // Example: start (0,0) at trace 100, end (10,0) at trace 200 and point (4,3) give dT
            // 0.4 and trace 140.
            fProjValue = (float)(m_nStartTrace + dT * (m_nEndTrace - m_nStartTrace));
            // This is the cross product's magnitude divided by the line length. The same example
            // gives |4 * 0 - 3 * 10| / 10 = 3.
            fDistance = (float)(Math.Abs(dPX * dDY - dPY * dDX) / Math.Sqrt(dLen2));
            return true;
        }
    }
}

/*
 * Provides geometry and lookup helpers: a crossing-count test for a point in a polygon, and
 * piecewise linear interpolation over a sorted table. The ref overload of linearInterCompute
 * returns the interval it used, so a caller stepping through increasing X values can pass that
 * interval back and resume the search there.
 */
using System;
using System.Collections.Generic;

namespace GW_Util
{
    /// <summary>
    /// 常用数学计算
    /// </summary>
    public class GW_Math
    {
        /// <summary>
        /// 射线法判断点是否在多边形内
        /// </summary>
        public static bool IsInPolygon(gw_2d_point objPoint, List<gw_2d_point> lstPolygon)
        {
            // Fewer than three vertices cannot enclose an area, so the point counts as outside.
            if (lstPolygon == null || lstPolygon.Count < 3)
            {
                return false;
            }

            bool bInside = false;
            // j trails i by one vertex and starts at the last one, so the closing edge from the
            // last vertex back to the first is also tested.
            int j = lstPolygon.Count - 1;
            for (int i = 0; i < lstPolygon.Count; j = i++)
            {
                gw_2d_point objA = lstPolygon[i];
                gw_2d_point objB = lstPolygon[j];
                // Only edges that straddle the point's horizontal line count, which also means
                // their two Y values differ, so the division below is never by zero.
                if ((objA.m_fY > objPoint.m_fY) != (objB.m_fY > objPoint.m_fY))
                {
                    double fCrossX = objA.m_fX + (objPoint.m_fY - objA.m_fY) * (objB.m_fX - objA.m_fX) / (objB.m_fY - objA.m_fY);
                    // Each crossing to the right of the point flips the state, so an odd count
                    // means inside.
                    if (objPoint.m_fX < fCrossX)
                    {
                        bInside = !bInside;
                    }
                }
            }
            return bInside;
        }

        /// <summary>
        /// 线性插值，lstX按升序排列；超出范围时按端点线段外推
        /// </summary>
        public static float linearInterCompute(List<float> lstX, List<float> lstY, float fX)
        {
            int nStartIndex = 0;
            return linearInterCompute(lstX, lstY, fX, ref nStartIndex);
        }

        /// <summary>
        /// 线性插值，从nStartIndex开始查找所在区间，并返回找到的区间起点（循环中递增查找时使用）
        /// </summary>
        public static float linearInterCompute(List<float> lstX, List<float> lstY, float fX, ref int nStartIndex)
        {
            // Extra entries in the longer list are ignored, an empty table gives 0, and a single
            // entry acts as a constant.
            int nCount = Math.Min(lstX.Count, lstY.Count);
            if (nCount == 0)
            {
                return 0;
            }
            if (nCount == 1)
            {
                return lstY[0];
            }

            // The hint is clamped so that both i and i + 1 are valid indices.
            int i = Math.Max(0, Math.Min(nStartIndex, nCount - 2));
            // Walk left while fX is before the interval start and right while it is past the
            // interval end. Both walks stop at the end intervals, so values outside the table
            // extrapolate from the first or last segment.
            while (i > 0 && fX < lstX[i])
            {
                i--;
            }
            while (i < nCount - 2 && fX > lstX[i + 1])
            {
                i++;
            }
            nStartIndex = i;

            float fX1 = lstX[i];
            float fX2 = lstX[i + 1];
            // Duplicate X values give a zero-width interval, so its left Y is returned instead of
            // dividing by zero.
            if (fX2 == fX1)
            {
                return lstY[i];
            }
            // Example: with X {0, 10, 20}, Y {0, 100, 400} and fX 15, i moves from 0 to 1, giving
            // 100 + 5 * 300 / 10 = 250.
            return lstY[i] + (fX - fX1) * (lstY[i + 1] - lstY[i]) / (fX2 - fX1);
        }
    }
}

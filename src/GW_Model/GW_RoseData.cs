/*
 * Accumulates fracture density into a rose diagram. Orientations inside an azimuth range are
 * binned into equal-width segments, and each segment sums the densities of its fractures. Callers
 * add fracture records with addFracData and may set the range and segment count, which default to
 * 0 to 180 in 10 segments. They then call calcRoseData, after which getRoseData and
 * getRoseDataRange return the sums and their minimum and maximum. This class has no way to remove
 * added records, so every calculation includes all records added so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GW_Util;


namespace GW_Model
{
    /// <summary>
    /// 保存玫瑰图信息的类
    /// </summary>
    public class GW_RoseData : GW_Data
    {
        /// <summary>
        /// 角度范围信息
        /// </summary>
        private float m_fAzimuthStart = 0;
        private float m_fAzimuthEnd = 180;
        private int m_nAzimuthSegCnt = 10;
        /// <summary>
        /// 玫瑰图数据范围信息
        /// </summary>
        private float m_fRoseDataMin = 0;
        private float m_fRoseDataMax = 0;
        /// <summary>
        /// 参加玫瑰图统计的半裂缝数据
        /// </summary>
        private List<gw_frac_data> m_lstFracData = new List<gw_frac_data>();
        /// <summary>
        /// 玫瑰图数据
        /// </summary>
        private List<float> m_lstRoseData = new List<float>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public GW_RoseData()
        {


        }

        /// <summary>
        /// 增加一个半裂缝数据
        /// </summary>
        /// <param name="objData"></param>
        public void addFracData(gw_frac_data objData)
        {
            this.m_lstFracData.Add(objData);
        }

        /// <summary>
        /// 设置角度范围信息
        /// </summary>
        /// <param name="fStart"></param>
        /// <param name="fEnd"></param>
        /// <param name="nSegCnt"></param>
        public void setAzimuthInfo(float fStart, float fEnd, int nSegCnt)
        {
            this.m_fAzimuthStart = fStart;
            this.m_fAzimuthEnd = fEnd;
            this.m_nAzimuthSegCnt = nSegCnt;
        }

        public void getAzimuthInfo(ref float fStart, ref float fEnd, ref int nSegCnt)
        {
            fStart = this.m_fAzimuthStart;
            fEnd = this.m_fAzimuthEnd;
            nSegCnt = this.m_nAzimuthSegCnt;
        }

        /// <summary>
        /// 计算玫瑰图数据
        /// </summary>
        /// <returns></returns>
        public bool calcRoseData()
        {
            //数据清零
            this.m_lstRoseData.Clear();
            // The list is refilled with zeros before validation, so a failing call still leaves
            // one zero per segment, or no entries if the count is not positive.
            for (int i = 0; i < this.m_nAzimuthSegCnt; i++)
            {
                this.m_lstRoseData.Add(0);
            }

            //检查角度范围信息
            if ((this.m_nAzimuthSegCnt <= 0) || (this.m_lstFracData.Count <= 0))
            {
                // On failure the range fields keep their previous values, because
                // calcRoseDataRange is not reached.
                return false;
            }

            // Segment width; for example, 0 to 180 in 10 segments gives 18.
            float fAzimuthSeg = (this.m_fAzimuthEnd - this.m_fAzimuthStart) / this.m_nAzimuthSegCnt;
            for (int i = 0; i < this.m_lstFracData.Count; i++)
            {
                // Both ends of the range are inclusive, so an orientation equal to the end value
                // is kept.
                if ((this.m_lstFracData[i].m_fOrient < this.m_fAzimuthStart) || (this.m_lstFracData[i].m_fOrient > this.m_fAzimuthEnd))
                {
                    continue;
                }
                // With width 18, orientation 45 gives floor(45/18) = 2, and orientation 180 gives
                // 10, which is one past the last segment.
                int nSegId = (int)System.Math.Floor((this.m_lstFracData[i].m_fOrient - this.m_fAzimuthStart) / fAzimuthSeg);
                // The end value is folded into the last segment, so with the defaults segment 9
                // covers 162 to 180 inclusive.
                if (nSegId == this.m_nAzimuthSegCnt)
                {
                    nSegId = this.m_nAzimuthSegCnt - 1;
                }
                // Any index still outside the segment range is skipped rather than used to index
                // the list.
                if ((nSegId < 0) || (nSegId >= this.m_nAzimuthSegCnt))
                {
                    continue;
                }
                // Segments sum density rather than count records, so two fractures of density 0.5
                // in one segment give 1.0.
                this.m_lstRoseData[nSegId] += this.m_lstFracData[i].m_fDensity;
            }

            //统计数据范围
            this.calcRoseDataRange();

            return true;
        }

        /// <summary>
        /// 获取玫瑰图数据
        /// </summary>
        /// <returns></returns>
        public List<float> getRoseData()
        {
            // Returns the stored list itself, not a copy, so changes made by a caller alter this
            // object's data until the next calcRoseData.
            return this.m_lstRoseData;
        }

        /// <summary>
        /// 获取玫瑰图数据范围
        /// </summary>
        /// <param name="fMin"></param>
        /// <param name="fMax"></param>
        public void getRoseDataRange(ref float fMin, ref float fMax)
        {
            fMin = this.m_fRoseDataMin;
            fMax = this.m_fRoseDataMax;
        }

        /// <summary>
        /// 统计数据范围
        /// </summary>
        protected void calcRoseDataRange()
        {
            // Reset to zero so that an empty list reports a range of 0 to 0.
            this.m_fRoseDataMin = 0;
            this.m_fRoseDataMax = 0;
            if (this.m_lstRoseData.Count <= 0)
            {
                return;
            }
            for (int i = 0; i < this.m_lstRoseData.Count; i++)
            {
                // Seeding from the first element makes the range reflect the actual sums; for
                // example, sums of 3, 5 and 4 give a minimum of 3 and a maximum of 5, not 0 and 5.
                if (i == 0)
                {
                    this.m_fRoseDataMin = this.m_lstRoseData[i];
                    this.m_fRoseDataMax = this.m_lstRoseData[i];
                }
                else
                {
                    if (this.m_lstRoseData[i] < this.m_fRoseDataMin)
                    {
                        this.m_fRoseDataMin = this.m_lstRoseData[i];
                    }
                    if (this.m_lstRoseData[i] > this.m_fRoseDataMax)
                    {
                        this.m_fRoseDataMax = this.m_lstRoseData[i];
                    }
                }
            }
        }
    }
}

using System.Collections.Generic;

namespace GW_Model
{
    /// <summary>
    /// 直方图数据
    /// </summary>
    public class GW_Histogram : GW_Data
    {
        /// <summary>
        /// 属性数据
        /// </summary>
        private List<float> m_lstAttrValue = new List<float>();

        /// <summary>
        /// 属性数据
        /// </summary>
        public List<float> AttrData
        {
            get { return m_lstAttrValue; }
        }

        /// <summary>
        /// 数据长度
        /// </summary>
        private int m_nLength = 0;

        /// <summary>
        /// 属性最小值
        /// </summary>
        private float m_fMinAttr = 0.0f;

        /// <summary>
        /// 属性最小值
        /// </summary>
        public float MinAttr
        {
            get { return m_fMinAttr; }
        }

        /// <summary>
        /// 属性最大值
        /// </summary>
        private float m_fMaxAttr = 0.0f;

        /// <summary>
        /// 属性最大值
        /// </summary>
        public float MaxAttr
        {
            get { return m_fMaxAttr; }
        }

        /// <summary>
        /// 点计数数据
        /// </summary>
        private List<float> m_lstCountValue = new List<float>();

        /// <summary>
        /// 点计数数据
        /// </summary>
        public List<float> CountData
        {
            get { return m_lstCountValue; }
        }

        /// <summary>
        /// 计数最小值
        /// </summary>
        private float m_fMinCount = 0.0f;

        /// <summary>
        /// 计数最小值
        /// </summary>
        public float MinCount
        {
            get { return m_fMinCount; }
        }

        /// <summary>
        /// 计数最大值
        /// </summary>
        private float m_fMaxCount = 0.0f;

        /// <summary>
        /// 计数最大值
        /// </summary>
        public float MaxCount
        {
            get { return m_fMaxCount; }
        }

        /// <summary>
        /// 百分比数据
        /// </summary>
        private List<float> m_lstPercentValue = new List<float>();

        /// <summary>
        /// 百分比数据
        /// </summary>
        public List<float> PercentData
        {
            get { return m_lstPercentValue; }
        }

        /// <summary>
        /// 百分比最小值
        /// </summary>
        private float m_fMinPercent = 0.0f;

        /// <summary>
        /// 百分比最小值
        /// </summary>
        public float MinPercent
        {
            get { return m_fMinPercent; }
        }

        /// <summary>
        /// 百分比最大值
        /// </summary>
        private float m_fMaxPercent = 100.0f;

        /// <summary>
        /// 百分比最大值
        /// </summary>
        public float MaxPercent
        {
            // The percent range defaults to 0 to 100, while the attribute and count ranges default
            // to 0 to 0 until set.
            get { return m_fMaxPercent; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public GW_Histogram()
        {

        }

        /// <summary>
        /// 清除数据
        /// </summary>
        public void clear()
        {
            // Only the data and length are reset; the attribute, count and percent ranges keep
            // their old values until the setMinMax methods are called again.
            m_lstAttrValue.Clear();
            m_lstCountValue.Clear();
            m_lstPercentValue.Clear();
            m_nLength = 0;
        }

        /// <summary>
        /// 增加直方图数据
        /// </summary>
        /// <param name="fAttr">属性</param>
        /// <param name="fCount">计数</param>
        /// <param name="fPercent">百分比</param>
        public void addHistogram(float fAttr, float fCount, float fPercent)
        {
            // The three lists are parallel: index i in each describes the same bin. Add entries
            // only here so they and m_nLength stay the same length.
            m_lstAttrValue.Add(fAttr);
            m_lstCountValue.Add(fCount);
            m_lstPercentValue.Add(fPercent);
            m_nLength++;
        }

        /// <summary>
        /// 获取长度
        /// </summary>
        /// <returns>长度</returns>
        public int histogramLength()
        {
            // Equals the count of each list only while entries are added through addHistogram.
            return m_nLength;
        }

        /// <summary>
        /// 设置属性最小最大值
        /// </summary>
        /// <param name="fMin">最小值</param>
        /// <param name="fMax">最大值</param>
        public void setMinMaxAttrValue(float fMin, float fMax)
        {
            // Stored as given, with no check that fMin is not above fMax; the same holds for the
            // other two setters.
            m_fMinAttr = fMin;
            m_fMaxAttr = fMax;
        }

        /// <summary>
        /// 设置计数最小最大值
        /// </summary>
        /// <param name="fMin">最小值</param>
        /// <param name="fMax">最大值</param>
        public void setMinMaxCountValue(float fMin, float fMax)
        {
            m_fMinCount = fMin;
            m_fMaxCount = fMax;
        }

        /// <summary>
        /// 设置百分比最小最大值
        /// </summary>
        /// <param name="fMin">最小值</param>
        /// <param name="fMax">最大值</param>
        public void setMinMaxPercentValue(float fMin, float fMax)
        {
            m_fMinPercent = fMin;
            m_fMaxPercent = fMax;
        }
    }
}

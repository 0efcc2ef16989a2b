using System.Collections.Generic;
using GW_Util;

namespace GW_Model
{
    public class GW_Wavelet : GW_Data
    {
        private gw_wavelet_info m_objWaveletInfo ;
        private List<float> m_lstWaveletData = new List<float>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public GW_Wavelet()
        {
        }

        /// <summary>
        /// 设置子波信息
        /// </summary>
        /// <param name="nSampleRate"> sample rate (ms*1000).</param>
        public void setSampleRate(int nSampleRate)
        {
            // The input is milliseconds times 1000 and is stored as milliseconds, e.g. 2000
            // becomes 2.0f.
            m_objWaveletInfo.m_fSampleRate = (float)nSampleRate / 1000.0f;
        }

        /// <summary>
        /// 获取子波采样率
        /// </summary>
        /// <returns> sample rate (ms*1000).</returns>
        public int getSampleRate()
        {
            // The cast truncates toward zero, so a stored value just below a whole count loses
            // one: 1.9999f gives 1999.
            return (int)(m_objWaveletInfo.m_fSampleRate * 1000);
        }
        /// <summary>
        /// 功能描述：清空数据
        /// </summary>
        public void Clear()
        {
            m_lstWaveletData.Clear();
        }
        /// <summary>
        /// 功能描述：添加子波数据
        /// </summary>
        /// <param name="fData"> The wavelet data.</param>
        public void addWaveletData(float  fData)
        {
            m_lstWaveletData.Add(fData);
        }
        /// <summary>
        /// 功能描述：返回子波长度
        /// </summary>
        /// <returns> the wavelet data length</returns>
        public int getWaveletLength()
        {
            return m_lstWaveletData.Count;
        }

        /// <summary>
        /// 功能描述：设置子波信息
        /// </summary>
        /// <param name="objInfo"> The new wavelet information.</param>
        public void setWaveletInfo(gw_wavelet_info objInfo)
        {
            m_objWaveletInfo = objInfo;
        }

        /// <summary>
        /// Function description: Returns the wavelet information.
        /// </summary>
        /// <returns> The wavelet information.</returns>
        public gw_wavelet_info getWaveletInfo()
        {
            return m_objWaveletInfo;
        }

        /// <summary>
        /// 功能描述：设置子波数据
        /// </summary>
        /// <param name="refListData"> The new wavelet data.</param>
        public void setWaveletData(List<float> refListData)
        {
            m_lstWaveletData.Clear();
            // Elements are copied, so later edits to refListData are not seen here. Passing the
            // list from getWaveletData loses the data, because Clear empties it first. A null
            // argument throws after the clear, leaving the wavelet empty.
            m_lstWaveletData.AddRange(refListData);
        }

        /// <summary>
        /// 功能描述：返回子波数据
        /// </summary>
        /// <returns> The wavelet data.</returns>
        public List<float> getWaveletData()
        {
            // This is the live list, not a copy, so a caller's edits change the wavelet directly.
            return m_lstWaveletData;
        }

        /// <summary>
        /// Function description: Save the wavelet object to database.
        /// </summary>
        /// <returns> A bool.</returns>
        public bool saveToDatabase()
        {
            //write a wavelet to database
            GW_DatabaseAdapter.instance().addWavelet(ref m_objWaveletInfo,ref m_lstWaveletData);
            return true;
        }
    }
}

/*
 * Time and depth pair kept in public fields and also exposed through read-write properties.
 */
using System;

namespace GW_Util
{
    /// <summary>
    /// 时深对：Time/Depth 与 m_fTime/m_fDepth 是同一数据
    /// </summary>
    public struct gw_time_depth_data
    {
        public float m_fTime;
        public float m_fDepth;

        /// <summary>
        /// A struct constructor must assign every field. default(gw_time_depth_data) has time 0 and
        /// depth 0.
        /// </summary>
        public gw_time_depth_data(float fTime, float fDepth)
        {
            m_fTime = fTime;
            m_fDepth = fDepth;
        }

        public float Time
        {
            get { return m_fTime; }
            set { m_fTime = value; }
        }

        public float Depth
        {
            get { return m_fDepth; }
            set { m_fDepth = value; }
        }
    }
}

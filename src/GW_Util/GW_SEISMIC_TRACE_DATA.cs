/*
 * Pairs one trace's sample array, which is null until assigned, with a header object created up
 * front.
 */
using System;

namespace GW_Util
{
    /// <summary>
    /// 一道叠后地震数据：道头和采样值
    /// </summary>
    public class GW_SEISMIC_TRACE_DATA
    {
        public float[] m_arrTraceData;
        public GW_SEISMIC_TRACE_HEADER m_refTraceHeader = new GW_SEISMIC_TRACE_HEADER();
    }
}

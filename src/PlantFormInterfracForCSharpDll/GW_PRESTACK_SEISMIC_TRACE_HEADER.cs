/*
 * Mutable class of three floats that PreseisReaderIOForCPlus fills once per trace.
 */
using System;

namespace PlantFormInterfracForCSharpDll
{
    public class GW_PRESTACK_SEISMIC_TRACE_HEADER
    {
        public float m_fOffset;
        public float m_fAzimuth;
        public float m_fAngle;
    }
}

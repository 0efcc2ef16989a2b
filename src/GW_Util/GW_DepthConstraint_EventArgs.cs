/*
 * Carries a chosen depth constraint: its type, depth, depth shift, picked surface ID and a select
 * flag.
 */
using System;

namespace GW_Util
{
    public class GW_DepthConstraint_EventArgs
    {
        public bool m_bSelectConstraint;
        public GW_Constraint_Type m_enumControlType;
        public float m_fConstraintDepth;
        public int m_nPickSurfID;
        public float m_fConstraintDepthShift;
    }
}

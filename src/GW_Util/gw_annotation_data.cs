/*
 * Annotation record that holds only an integer identifier.
 */
using System;

namespace GW_Util
{
    public struct gw_annotation_data
    {
        public int m_nID;
    }
}

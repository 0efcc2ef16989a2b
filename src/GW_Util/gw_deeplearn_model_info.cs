/*
 * Model record holding an identifier, a name, a category, a source, a norm method with its min and
 * max, three dimension strings and a path.
 */
using System;

namespace GW_Util
{
    public struct gw_deeplearn_model_info
    {
        public int m_nModelID;
        public string m_strName;
        public string m_strCategory;
        public string m_strSource;
        public string m_strNormMethod;
        public float m_fNormMin;
        public float m_fNormMax;
        public string m_strDimension0;
        public string m_strDimension1;
        public string m_strDimension2;
        public string m_strPath;
    }
}

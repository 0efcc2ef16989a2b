/*
 * Holds a gw_horizon_info and a two-dimensional float array in public fields, with no logic.
 */
using System;
using GW_Util;

namespace SEHorizonDataManager.Horizon
{
    public class GSHorizonDataBlob
    {
        public gw_horizon_info m_refHorizonInfo;
        public float[,] m_refHorizonData;
    }
}

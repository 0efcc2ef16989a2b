/*
 * Carries the parameters for building a 2D fusion from an X and a Y dataset. The pair is either
 * two surfaces or two seismic volumes, each with its own colour-bar parameters. set2DFusionMode
 * picks which pair's histograms feed the two colour bars, so the data objects need to be in place
 * before the mode is set.
 */
using GW_Util;

namespace GW_Model
{
    public class GW_Create2DFusion_EventArgs : GW_Paramter_EventArgs
    {
        public enum GW_2DFusion_Mode
        {
            Surface_Basemap,
            Seismic_Profile
        }

        /// <summary>
        /// Defaults to Surface_Basemap, the enum's zero value, but no histograms are attached until
        /// set2DFusionMode is called.
        /// </summary>
        private GW_2DFusion_Mode m_enum2DFusionMode;

        public string m_strName;
        public GW_ColorBar_Parameter_EventArgs m_refXColorBarPara;
        public GW_ColorBar_Parameter_EventArgs m_refYColorBarPara;
        public GW_Surface m_refXSurface;
        public GW_Surface m_refYSurface;
        public GW_Seismic m_refXSeismic;
        public GW_Seismic m_refYSeismic;

        public GW_Create2DFusion_EventArgs()
        {
            m_refXColorBarPara = new GW_ColorBar_Parameter_EventArgs();
            m_refYColorBarPara = new GW_ColorBar_Parameter_EventArgs();
            m_refXSurface = new GW_Surface();
            m_refYSurface = new GW_Surface();
            m_refXSeismic = new GW_Seismic();
            m_refYSeismic = new GW_Seismic();
        }

        public GW_2DFusion_Mode get2DFusionMode()
        {
            return m_enum2DFusionMode;
        }

        /// <summary>
        /// Copies the histogram references the chosen data objects return at this moment. Replacing
        /// m_refXSurface, m_refYSurface or the seismic fields afterwards leaves the colour bars on
        /// the old histograms until this method is called again.
        /// </summary>
        public void set2DFusionMode(GW_2DFusion_Mode enumMode)
        {
            m_enum2DFusionMode = enumMode;
            if(m_enum2DFusionMode == GW_2DFusion_Mode.Seismic_Profile)
            {
                m_refXColorBarPara.m_refHistogram = m_refXSeismic.getHistogramData();
                m_refYColorBarPara.m_refHistogram = m_refYSeismic.getHistogramData();
            }
            else if(m_enum2DFusionMode == GW_2DFusion_Mode.Surface_Basemap)
            {
                m_refXColorBarPara.m_refHistogram = m_refXSurface.getHistogramData();
                m_refYColorBarPara.m_refHistogram = m_refYSurface.getHistogramData();
            }
        }
    }
}

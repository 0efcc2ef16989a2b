/*
 * Collects the inputs for an RGB fusion: three colour bar parameter sets, which the constructor
 * binds to the shared red, green and blue colour bars, and three candidate sources per channel,
 * either surfaces or seismic volumes. setRgbFusionMode records which kind of source is in use and
 * copies each channel's histogram from that source into its colour bar parameters. The sources
 * must therefore be assigned before the mode is set. Replacing a source afterwards leaves the
 * colour bar holding the previous object's histogram.
 */
using GW_Util;

namespace GW_Model
{
    public class GW_CreateRgbFusion_EventArgs : GW_Paramter_EventArgs
    {
        public enum GW_RgbFusion_Mode
        {
            Surface_Basemap = 0,
            Seismic_Profile
        };
        /// <summary>
        /// Starts as Surface_Basemap, but no histograms are copied until setRgbFusionMode is
        /// called.
        /// </summary>
        private GW_RgbFusion_Mode m_enumRgbFusionMode = GW_RgbFusion_Mode.Surface_Basemap;        
        public string m_strName;
        public GW_ColorBar_Parameter_EventArgs m_refRColorBarPara = new GW_ColorBar_Parameter_EventArgs();
        public GW_ColorBar_Parameter_EventArgs m_refGColorBarPara = new GW_ColorBar_Parameter_EventArgs();
        public GW_ColorBar_Parameter_EventArgs m_refBColorBarPara = new GW_ColorBar_Parameter_EventArgs();
        public GW_Surface m_refRSurface = new GW_Surface();
        public GW_Surface m_refGSurface = new GW_Surface();
        public GW_Surface m_refBSurface = new GW_Surface();
        public GW_Seismic m_refRSeismic = new GW_Seismic();
        public GW_Seismic m_refGSeismic = new GW_Seismic();
        public GW_Seismic m_refBSeismic = new GW_Seismic();
        public GW_CreateRgbFusion_EventArgs()
        {
            m_refRColorBarPara.m_refColorBar = GW_ColorBarManager.instance().getRedColorBar();
            m_refGColorBarPara.m_refColorBar = GW_ColorBarManager.instance().getGreenColorBar();
            m_refBColorBarPara.m_refColorBar = GW_ColorBarManager.instance().getBlueColorBar();
        }
        
        public GW_RgbFusion_Mode getRgbFusionMode()
        {
            return m_enumRgbFusionMode;
        }
        public void setRgbFusionMode(GW_RgbFusion_Mode enumMode)
        {
            m_enumRgbFusionMode = enumMode;
            // Only the chosen family's histograms are copied, and calling again with the same mode
            // refreshes them from the current sources.
            if (m_enumRgbFusionMode == GW_RgbFusion_Mode.Seismic_Profile)
            {
                m_refRColorBarPara.m_refHistogram = m_refRSeismic.getHistogramData();
                m_refGColorBarPara.m_refHistogram = m_refGSeismic.getHistogramData();
                m_refBColorBarPara.m_refHistogram = m_refBSeismic.getHistogramData();
            }
            else if (m_enumRgbFusionMode == GW_RgbFusion_Mode.Surface_Basemap)
            {
                m_refRColorBarPara.m_refHistogram = m_refRSurface.getHistogramData();
                m_refGColorBarPara.m_refHistogram = m_refGSurface.getHistogramData();
                m_refBColorBarPara.m_refHistogram = m_refBSurface.getHistogramData();
            }
        }
    }
}

/*
 * Holds the RGB fusion creation arguments as a public field, which the constructor presets to
 * seismic-profile mode.
 */
namespace GW_Model
{
    public class GW_SeismicRgbFusion : GW_Data
    {
        public GW_CreateRgbFusion_EventArgs m_refCreateArgs = new GW_CreateRgbFusion_EventArgs();

        public GW_SeismicRgbFusion()
        {
            m_refCreateArgs.setRgbFusionMode(GW_CreateRgbFusion_EventArgs.GW_RgbFusion_Mode.Seismic_Profile);
        }
    }
}

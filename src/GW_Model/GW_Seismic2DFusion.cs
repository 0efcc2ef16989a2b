/*
 * Holds the 2D fusion creation arguments as a public field, which the constructor presets to
 * seismic-profile mode.
 */
namespace GW_Model
{
    public class GW_Seismic2DFusion : GW_Data
    {
        public GW_Create2DFusion_EventArgs m_refCreateArgs = new GW_Create2DFusion_EventArgs();

        public GW_Seismic2DFusion()
        {
            m_refCreateArgs.set2DFusionMode(GW_Create2DFusion_EventArgs.GW_2DFusion_Mode.Seismic_Profile);
        }
    }
}

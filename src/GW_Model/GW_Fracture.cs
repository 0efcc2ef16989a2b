
/*
 * Pairs two surface datasets for fracture density and orientation; both stay null until assigned.
 */
namespace GW_Model
{
    public class GW_Fracture : GW_Data
    {
        public GW_Surface DensityData
        {
            get;
            set;
        }
        public GW_Surface OrientData
        {
            get;
            set;
        }

        public GW_Fracture()
        {
        }
    }
}

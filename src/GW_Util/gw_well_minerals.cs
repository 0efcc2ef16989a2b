/*
 * Value type of eleven auto-properties with no logic; because it is a struct, setting a property
 * on a copy, such as one returned by a List indexer, leaves the stored element unchanged.
 */
using System;

namespace GW_Util
{
    public struct gw_well_minerals
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public float K { get; set; }
        public float U { get; set; }
        public float Roh { get; set; }
        public float Vp { get; set; }
        public float Vs { get; set; }
        public float Poisson { get; set; }
        public int Type { get; set; }
        public System.Drawing.Color Color { get; set; }
        public int CodeID { get; set; }
    }
}

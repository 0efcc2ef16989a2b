/*
 * Mutable reference-type record of ten auto-properties with no logic; a new instance holds zeros,
 * null strings, a null Image and Color.Empty until the caller sets them.
 */
using System;

namespace GW_Util
{
    public class gw_well_conclusion_class
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public System.Drawing.Color Color { get; set; }
        public string Description { get; set; }
        public int Type { get; set; }
        public int Type_SubID { get; set; }
        public System.Drawing.Image FillStyle { get; set; }
        public int Code { get; set; }
        public string GroupName { get; set; }
        public string Math { get; set; }
    }
}

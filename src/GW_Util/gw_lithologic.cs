/*
 * Lithology record exposed through auto-properties, with minerals and proportion kept as text.
 */
using System;

namespace GW_Util
{
    public struct gw_lithologic
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Minerals { get; set; }
        public string Proportion { get; set; }
        public int CodeID { get; set; }
    }
}

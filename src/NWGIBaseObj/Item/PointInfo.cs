/*
 * Mutable reference-type pair of double X and Y values.
 */
using System;

namespace NWGIBaseObj.Item
{
    public class PointInfo
    {
        public double X { get; set; }
        public double Y { get; set; }
    }
}

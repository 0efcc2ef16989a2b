/*
 * Reference-type record with no logic grouping IDs, names, two DateTimes and a list of PointInfo.
 * PointData starts as an empty list rather than null, and nothing keeps PointNums equal to its
 * Count.
 */
using System;
using System.Collections.Generic;

namespace NWGIBaseObj.Item
{
    public class FaultPolygonInfo
    {
        public int SurveyId { get; set; }
        public int FaultId { get; set; }
        public string FaultName { get; set; }
        public int PointNums { get; set; }
        public DateTime CreateDate { get; set; }
        public DateTime ModifyDate { get; set; }
        public int PickId { get; set; }
        public string GroupName { get; set; }
        public List<PointInfo> PointData { get; set; } = new List<PointInfo>();
        public string FaultPolygonType { get; set; }
    }
}

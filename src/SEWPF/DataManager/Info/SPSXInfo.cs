/*
 * Reference-type record of four integer auto-properties with no logic or cross-checks.
 */
using System;

namespace SEWPF.DataManager.Info
{
    public class SPSXInfo
    {
        public int GFieldRecordNumner { get; set; }
        public int FieldGroup { get; set; }
        public int FieldRecordNumber { get; set; }
        public int FieldGroupMinShotId { get; set; }
    }
}

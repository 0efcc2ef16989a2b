/*
 * Reference-type record of two integer IDs and a name.
 */
using System;

namespace SEWPF.DataManager.Info
{
    public class SeimicInfo
    {
        public int Id { get; set; }
        public int ProjId { get; set; }
        public string Name { get; set; }
    }
}

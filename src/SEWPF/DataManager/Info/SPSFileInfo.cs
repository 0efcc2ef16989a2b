/*
 * Reference-type record of a file name, a Checked flag and two integer indexes.
 */
using System;

namespace SEWPF.DataManager.Info
{
    public class SPSFileInfo
    {
        public string FileName { get; set; }
        public bool Checked { get; set; }
        public int fileId { get; set; }
        public int fileGrougIndex { get; set; }
    }
}

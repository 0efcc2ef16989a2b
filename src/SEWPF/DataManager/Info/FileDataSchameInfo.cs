/*
 * Reference-type record of six auto-properties with no logic; FileSize is a long, so sizes beyond
 * int range fit.
 */
using System;

namespace SEWPF.DataManager.Info
{
    public class FileDataSchameInfo
    {
        public int FileGroupNumber { get; set; }
        public string DataType { get; set; }
        public string FilePath { get; set; }
        public string FileName { get; set; }
        public int TotalShowNumber { get; set; }
        public long FileSize { get; set; }
    }
}

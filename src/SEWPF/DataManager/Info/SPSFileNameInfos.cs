/*
 * Reference-type record; SueveyId is a string while FileIndex is an integer.
 */
using System;

namespace SEWPF.DataManager.Info
{
    public class SPSFileNameInfos
    {
        public string FileName { get; set; }
        public int FileIndex { get; set; }
        public string SueveyId { get; set; }
    }
}

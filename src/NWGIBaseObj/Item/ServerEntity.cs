/*
 * Reference-type record of six auto-properties with no logic; ServerIP is a plain string that is
 * never parsed or checked here.
 */
using System;

namespace NWGIBaseObj.Item
{
    public class ServerEntity
    {
        public int ServerId { get; set; }
        public string ServerName { get; set; }
        public string ServerIP { get; set; }
        public DateTime CreateDate { get; set; }
        public string Desc { get; set; }
        public int Status { get; set; }
    }
}

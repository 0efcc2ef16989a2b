/*
 * Maps a GW_DATABASE_TYPE to a new database object: the Oracle and MySQL server types each get
 * their own GW_Database subclass, and any other value makes createDatabase return null, which
 * callers must check for.
 */
using GW_Util;

namespace GW_Model
{
    public class GW_DatabaseFactory
    {
        public static GW_Database createDatabase(GW_DATABASE_TYPE enumType)
        {
            GW_Database objDatabase = null;

            switch (enumType)
            {
                case GW_DATABASE_TYPE.GW_ORACLE_SERVER:
                    objDatabase = new GW_OracleDatabase();
                    break;
                case GW_DATABASE_TYPE.GW_MY_SERVER:
                    objDatabase = new GW_MySqlDatabase();
                    break;
                default:
                    break;
            }

            return objDatabase;
        }
    }
}

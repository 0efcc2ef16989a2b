/*
 * Reports whether a list of well logs already has an item with the given name; a null or empty
 * list gives false.
 */
using System.Collections.Generic;
namespace GW_Model
{
    public class GW_Model_Common
    {
        public static bool haveSameNameData(List<GW_WellLog> lstData, string strDataName)
        {
            if (lstData == null)
            {
                return false;
            }
            for (int i = 0; i < lstData.Count; i++)
            {
                if (lstData[i].name() == strDataName)
                {
                    return true;
                }
            }
            return false;
        }
    }
}

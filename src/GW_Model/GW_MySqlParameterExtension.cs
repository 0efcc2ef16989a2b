/*
 * Lets existing callers keep writing Parameters.Add(name, value); if MySqlParameterCollection ever
 * gains a matching instance method, C# will pick that instead.
 */
using MySql.Data.MySqlClient;

namespace GW_Model
{
    /// <summary>
    /// MySql.Data 8 去掉了 MySqlParameterCollection.Add(string, object)，此处按原语义转为 AddWithValue
    /// </summary>
    public static class GW_MySqlParameterExtension
    {
        public static MySqlParameter Add(this MySqlParameterCollection refParameters, string strName, object objValue)
        {
            return refParameters.AddWithValue(strName, objValue);
        }
    }
}

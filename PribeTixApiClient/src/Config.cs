/*
 * Holds the endpoint addresses for the key-value service calls. Each address starts from a
 * built-in default and is replaced once by a non-blank appSettings value under the matching
 * api_keyval_* key. The static constructor does this replacement on first use of the class, and
 * the read-only properties hand the results to the client code.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Web;

namespace PribeTix.Api.Client
{
    /// <summary>
    /// 配置
    /// </summary>
    internal class Config
    {
        /// <summary>
        /// Static field initializers run before this body, so each LoadConfig call sees the default
        /// and can overwrite it. Values are read only once, so appSettings changes made after first
        /// use are not seen.
        /// </summary>
        static Config()
        {
            LoadConfig("api_keyval_list", ref list);
            LoadConfig("api_keyval_get", ref get);
            LoadConfig("api_keyval_value", ref value);
            LoadConfig("api_keyval_exist", ref exist);
            LoadConfig("api_keyval_add", ref add);
            LoadConfig("api_keyval_update", ref update);
            LoadConfig("api_keyval_addorupdate", ref addorupdate);
            LoadConfig("api_keyval_delete", ref delete);
        }

        /// <summary>
        /// Defaults used when no matching appSettings key is found.
        /// </summary>
        private static string list = "http://kvstore.example/keyvalue";
        private static string get = "http://kvstore.example/keyvalue/get";
        private static string value = "http://kvstore.example/keyvalue/value";
        private static string exist = "http://kvstore.example/keyvalue/exist";
        private static string add = "http://kvstore.example/keyvalue/add";
        private static string update = "http://kvstore.example/keyvalue/update";
        private static string addorupdate = "http://kvstore.example/keyvalue/addorupdate";
        private static string delete = "http://kvstore.example/keyvalue/delete";

        internal static string List { get { return list; } }
        internal static string Get { get { return get; } }
        internal static string Value { get { return value; } }
        internal static string Exist { get { return exist; } }
        internal static string Add { get { return add; } }
        internal static string Update { get { return update; } }
        internal static string AddOrUpdate { get { return addorupdate; } }
        internal static string Delete { get { return delete; } }

        /// <summary>
        /// Takes the field by ref so one helper can update any of them. A missing key (null), or an
        /// empty or whitespace-only entry, leaves the default in place.
        /// </summary>
        private static void LoadConfig(string key, ref string val)
        {
            var valStr = ConfigurationManager.AppSettings[key];
            if (!string.IsNullOrWhiteSpace(valStr))
            {
                val = valStr;
            }
        }
    }
}

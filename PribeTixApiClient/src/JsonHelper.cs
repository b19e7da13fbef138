/*
 * Turns JSON text into an object of T with Json.NET's JsonConvert.
 */
using Newtonsoft.Json;

namespace PribeTix.Helper
{
    public static class JsonHelper
    {
        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}

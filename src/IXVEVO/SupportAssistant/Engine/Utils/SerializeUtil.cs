/*
 * Turns JSON text into an object of the requested type using Json.NET.
 */
using Newtonsoft.Json;

namespace IXVEVO.SupportAssistant.Engine.Utils
{
    public static class SerializeUtil
    {
        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}

/*
 * Maps three JSON settings, AutoFence, FenceCheckIn and RegularCheckIn, as strings, so callers
 * compare text.
 */
using Newtonsoft.Json;

namespace SmartMISDAL.jsonobjects
{
    public class objParamsReturn
    {
        [JsonProperty("AutoFence")]
        public string AutoFence { get; set; }

        [JsonProperty("FenceCheckIn")]
        public string FenceCheckIn { get; set; }

        [JsonProperty("RegularCheckIn")]
        public string RegularCheckIn { get; set; }
    }
}

/*
 * Maps a named location's JSON Name, Lat and Lng; coordinates stay strings, so callers parse them.
 */
using Newtonsoft.Json;

namespace SmartMISDAL.jsonobjects
{
    public class objGeoParamsReturn
    {
        [JsonProperty("Name")]
        public string Name { get; set; }

        [JsonProperty("Lat")]
        public string Lat { get; set; }

        [JsonProperty("Lng")]
        public string Lng { get; set; }
    }
}

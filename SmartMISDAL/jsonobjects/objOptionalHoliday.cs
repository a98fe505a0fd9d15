/*
 * Maps an optional holiday's JSON DateText and Date keys; both stay strings.
 */
using Newtonsoft.Json;

namespace SmartMISDAL.jsonobjects
{
    public class objOptionalHoliday
    {

        [JsonProperty("DateText")]
        public string DateText { get; set; }

        [JsonProperty("Date")]
        public string Date { get; set; }
    }
}

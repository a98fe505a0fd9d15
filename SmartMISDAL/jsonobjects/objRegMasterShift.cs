/*
 * Maps a shift choice from JSON: ShiftWithTime text and Shiftid, both strings.
 */
using Newtonsoft.Json;

namespace SmartMISDAL.jsonobjects
{
    public class objRegMasterShift
    {
       
        [JsonProperty("ShiftWithTime")]
        public string ShiftWithTime { get; set; }

        [JsonProperty("Shiftid")]
        public string Shiftid { get; set; }
    }
}

/*
 * Maps one day's time-card row from JSON, each key pinned by JsonProperty to the property's own
 * name. Every value, including times, durations and statuses, is a string, so callers parse before
 * comparing or summing.
 */
using Newtonsoft.Json;

namespace SmartMISDAL.jsonobjects
{
    public class objGetTimeCardreturn
    {
        [JsonProperty("Date")]
        public string Date { get; set; }

        [JsonProperty("Empid")]
        public string Empid { get; set; }

        [JsonProperty("LocId")]
        public string LocId { get; set; }

        [JsonProperty("TDate")]
        public string TDate { get; set; }

        [JsonProperty("Shiftcode")]
        public string Shiftcode { get; set; }

        [JsonProperty("Intime")]
        public string Intime { get; set; }

        /// <summary>
        /// Late, Early, Overtime, WorkHrs and CoreHrs arrive as text in whatever format the source
        /// uses; nothing converts them here.
        /// </summary>
        [JsonProperty("Late")]
        public string Late { get; set; }

        [JsonProperty("Outtime")]
        public string Outtime { get; set; }

        [JsonProperty("Early")]
        public string Early { get; set; }

        [JsonProperty("Overtime")]
        public string Overtime { get; set; }

        [JsonProperty("WorkHrs")]
        public string WorkHrs { get; set; }

        [JsonProperty("CoreHrs")]
        public string CoreHrs { get; set; }

        [JsonProperty("AttStatus")]
        public string AttStatus { get; set; }

        [JsonProperty("OTStatus")]
        public string OTStatus { get; set; }

        [JsonProperty("Status")]
        public string Status { get; set; }
    }
}

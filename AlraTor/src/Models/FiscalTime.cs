using System;
using Newtonsoft.Json;

namespace AlraTor.Models
{
    /// <summary>
    /// One window in which fiscal data is sent; only the time of day of each bound is used.
    /// </summary>
    public class FiscalTime
    {
        [JsonProperty("startTime")]
        public DateTime StartTime { get; set; }

        [JsonProperty("endTime")]
        public DateTime EndTime { get; set; }
    }
}

/*
 * Per-weekday lists of strings plus an untyped exceptions value. The lowercase property names
 * carry no JsonProperty attributes and rely on Newtonsoft's name matching.
 */
using System.Collections.Generic;

namespace AlraTor.Models
{
    public class TimeInterval
    {
        public List<string> monday { get; set; }
        public List<string> thursday { get; set; }
        public List<string> saturday { get; set; }
        public List<string> wednesday { get; set; }
        public List<string> friday { get; set; }
        public List<string> sunday { get; set; }
        public List<string> tuesday { get; set; }
        public object exceptions { get; set; }
    }
}

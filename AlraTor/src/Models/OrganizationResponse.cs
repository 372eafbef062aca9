/*
 * Envelope of the organization endpoint's reply. GetOrganizations reads Data only when Success is
 * true and never consults Status.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AlraTor.Models
{
    internal class OrganizationResponse
    {
        [JsonProperty("data")]
        public List<Organization> Data { get; set; }

        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("success")]
        public bool Success { get; set; }
    }
}

/*
 * Holds two shapes for an organization. Organization mirrors one entry of the organization
 * endpoint's JSON, with each property bound to its camelCase or snake_case key by JsonProperty.
 * OrganizationDto is the reduced form that IxtanoClient builds and caches. Only IikoId, name, Inn
 * and the three fiscal-time fields are carried over; everything else is read and dropped.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AlraTor.Models
{
    internal class Organization
    {
        /// <summary>
        /// Integer Id from the JSON. It is neither the id the DTO exposes nor the one
        /// GetOrganization matches against.
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
        /// Becomes OrganizationDto.Id, the value GetOrganization compares to the requested id as a
        /// string.
        /// </summary>
        [JsonProperty("iikoId")]
        public Guid IikoId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("orderItemCommentEnabled")]
        public int OrderItemCommentEnabled { get; set; }

        [JsonProperty("defaultCallCenterPaymentTypeId")]
        public Guid DefaultCallCenterPaymentTypeId { get; set; }

        [JsonProperty("deliveryServiceType")]
        public string DeliveryServiceType { get; set; }

        [JsonProperty("deliveryCityIds")]
        public List<Guid> DeliveryCityIds { get; set; }

        [JsonProperty("defaultDeliveryCityId")]
        public Guid DefaultDeliveryCityId { get; set; }

        [JsonProperty("marketingSourceRequiredInDelivery")]
        public int MarketingSourceRequiredInDelivery { get; set; }

        [JsonProperty("countryPhoneCode")]
        public string CountryPhoneCode { get; set; }

        [JsonProperty("currencyIsoName")]
        public string CurrencyIsoName { get; set; }

        [JsonProperty("currencyMinimumDenomination")]
        public int CurrencyMinimumDenomination { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("restaurantAddress")]
        public string RestaurantAddress { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }

        /// <summary>
        /// Plain doubles, so a JSON null here fails deserialization of the whole reply, which
        /// GetOrganizations then reports as null.
        /// </summary>
        [JsonProperty("longitude")]
        public double Longitude { get; set; }

        [JsonProperty("latitude")]
        public double Latitude { get; set; }

        [JsonProperty("image")]
        public string Image { get; set; }

        [JsonProperty("title")]
        public Translation Title { get; set; }

        [JsonProperty("desc")]
        public Translation Desc { get; set; }

        /// <summary>
        /// Nullable, so a missing or null JSON value stays null instead of becoming false.
        /// </summary>
        [JsonProperty("attendance")]
        public bool? Attendance { get; set; }

        [JsonProperty("wifi")]
        public bool? Wifi { get; set; }

        [JsonProperty("kidsZone")]
        public bool? KidsZone { get; set; }

        /// <summary>
        /// The delivery and pick-up fiscal-time fields stay untyped objects and pass unchanged into
        /// OrganizationDto; the dine-in windows are read as a typed list.
        /// </summary>
        [JsonProperty("deliveryFiscalTimes")]
        public object DeliveryFiscalTimes { get; set; }

        [JsonProperty("pickUpFiscalTimes")]
        public object PickUpFiscalTimes { get; set; }

        [JsonProperty("dineInFiscalTimes")]
        public List<FiscalTime> DineInFiscalTimes { get; set; }

        /// <summary>
        /// Left as object, so whatever JSON shape arrives is kept without a typed binding; none of
        /// these values reach the DTO.
        /// </summary>
        [JsonProperty("dayFrom")]
        public object DayFrom { get; set; }

        [JsonProperty("dayTo")]
        public object DayTo { get; set; }

        [JsonProperty("nightFrom")]
        public object NightFrom { get; set; }

        [JsonProperty("nightTo")]
        public object NightTo { get; set; }

        [JsonProperty("dayZone")]
        public object DayZone { get; set; }

        [JsonProperty("nightZone")]
        public object NightZone { get; set; }

        [JsonProperty("inn")]
        public string Inn { get; set; }

        /// <summary>
        /// Bound to snake_case keys, unlike the camelCase keys above. They are nullable, so a null
        /// timestamp is accepted.
        /// </summary>
        [JsonProperty("deleted_at")]
        public DateTime? Deleted_at { get; set; }

        [JsonProperty("created_at")]
        public DateTime? Created_at { get; set; }

        [JsonProperty("updated_at")]
        public DateTime? Updated_at { get; set; }

        [JsonProperty("movedOrganizationId")]
        public object MovedOrganizationId { get; set; }

        [JsonProperty("reasonMessage")]
        public object ReasonMessage { get; set; }

        [JsonProperty("organizationMode")]
        public object OrganizationMode { get; set; }

        [JsonProperty("zone")]
        public object Zone { get; set; }
    }

    /// <summary>
    /// Cached organization form returned by GetOrganization. The fiscal-time members come straight
    /// from Organization, so their shape is whatever was deserialized there.
    /// </summary>
    public class OrganizationDto
    {
        /// <summary>
        /// Holds Organization.IikoId, not Organization.Id.
        /// </summary>
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Inn { get; set; }

        public object DeliveryFiscalTimes { get; set; }

        public object PickUpFiscalTimes { get; set; }

        public List<FiscalTime> DineInFiscalTimes { get; set; }
    }
}

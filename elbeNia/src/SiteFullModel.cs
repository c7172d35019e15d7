/*
 * Site record for Newtonsoft.Json with every property a string; it repeats all ten of SiteModel's
 * properties with the same defaults and adds eleven more.
 */
using Newtonsoft.Json;

namespace elbeNia
{
    /// <summary>
    /// ItemRequired = AllowNull makes deserialisation throw when a property is missing from the
    /// JSON, while an explicit null is accepted and, with default settings, replaces the
    /// initialiser.
    /// </summary>
    [JsonObjectAttribute(ItemRequired = Required.AllowNull)]
    public class SiteFullModel
    {
        public string cpid { get; set; } = "";
        public string location { get; set; } = "";
        public string town { get; set; } = "";
        public string notes { get; set; } = "";
        public string statID { get; set; } = "";
        public string lat { get; set; } = "";
        public string longi { get; set; } = "";
        /// <summary>
        /// Non-empty defaults such as appPayOpts, minPay and curID survive only on instances built
        /// in code, since deserialised JSON must supply every property.
        /// </summary>
        public string appPayOpts { get; set; } = "10000";
        public string payR1 { get; set; } = "";
        public string payR2 { get; set; } = "";
        public string payR3 { get; set; } = "";
        public string payR4 { get; set; } = "";
        public string payR5 { get; set; } = "";
        public string payKWH { get; set; } = "";
        public string minPay { get; set; } = "0";
        public string tUnit { get; set; } = "";
        public string tUnitMax { get; set; } = "";
        public string curID { get; set; } = "GBP";
        public string stid { get; set; } = "";
        public string hid { get; set; } = "";
        public string host { get; set; } = "";
    }
}

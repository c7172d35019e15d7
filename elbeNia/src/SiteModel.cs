/*
 * The ten-property subset of SiteFullModel, under the same required-but-nullable JSON rule and
 * with the same defaults, including appPayOpts starting at "10000".
 */
using Newtonsoft.Json;

namespace elbeNia
{
    [JsonObjectAttribute(ItemRequired = Required.AllowNull)]
    public class SiteModel
    {
        public string cpid { get; set; } = "";
        public string location { get; set; } = "";
        public string town { get; set; } = "";
        public string notes { get; set; } = "";
        public string statID { get; set; } = "";
        public string lat { get; set; } = "";
        public string longi { get; set; } = "";
        public string appPayOpts { get; set; } = "10000";
        public string payR1 { get; set; } = "";
        public string payR2 { get; set; } = "";
    }
}

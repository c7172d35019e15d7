/*
 * Sixteen string properties, each starting as an empty string; even IsPaused, ChargingTime and
 * ESCost are strings, so any reader compares or parses the text itself.
 */
namespace elbeNia
{
    public class SessionModel
    {
        public string UID { get; set; } = "";
        public string PiTime { get; set; } = "";
        public string PiRate { get; set; } = "";
        public string UAUID { get; set; } = "";
        public string UATime { get; set; } = "";
        public string UARate { get; set; } = "";
        public string USStat { get; set; } = "";
        public string UAPayR { get; set; } = "";
        public string UATP { get; set; } = "";
        public string UATC { get; set; } = "";
        public string UAPeak { get; set; } = "";
        public string ChargingTime { get; set; } = "";
        public string ESCost { get; set; } = "";
        public string ESKWH { get; set; } = "";
        public string PaymetnOpts { get; set; } = "";
        public string IsPaused { get; set; } = "";
    }
}

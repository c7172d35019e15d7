/*
 * Groups four string properties, each initialised to an empty string instead of null.
 */
namespace elbeNia
{
    public class SearchModel
    {
        public string PiTime { get; set; } = "";
        public string PiTimeLoc { get; set; } = "";
        public string Location { get; set; } = "";
        public string ESKWH { get; set; } = ""; // Estimated KWH
    }
}

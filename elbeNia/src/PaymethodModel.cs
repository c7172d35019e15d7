/*
 * Two string-only shapes: PayMethodModel with seven properties and PayMethodShort with four,
 * sharing expire, description and stid; every property starts as an empty string.
 */
namespace elbeNia
{
    public class PayMethodModel
    {
        public string name { get; set; } = "";
        public string token { get; set; } = "";
        public string expire { get; set; } = "";
        public string dateAdded { get; set; } = "";
        public string isPrimary { get; set; } = "";
        public string description { get; set; } = "";
        public string stid { get; set; } = "";
    }
    /// <summary>
    /// Adds region, which PayMethodModel does not have.
    /// </summary>
    public class PayMethodShort
    {
        public string expire { get; set; } = "";
        public string description { get; set; } = "";
        public string stid { get; set; } = "";
        public string region { get; set; } = "";
    }
}

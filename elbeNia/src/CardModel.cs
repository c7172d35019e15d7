/*
 * Holds six card fields as strings, each starting as an empty string rather than null.
 */
namespace elbeNia
{
    public class CardModel
    {
        public string name { get; set; } = "";
        public string number { get; set; } = "";
        public string cvv { get; set; } = "";
        public string holder { get; set; } = "";
        public string expiryMonth { get; set; } = "";
        public string expiryYear { get; set; } = "";
    }
}

/*
 * Five string properties, each initialised to an empty string so a new instance never starts with
 * null.
 */
namespace elbeNia
{
    public class ChargerModel
    {
        public string UID { get; set; } = "";
        public string ULoc { get; set; } = "";
        public string MaxA { get; set; } = "";
        public string SerialNo { get; set; } = "";
        public string StatID { get; set; } = "";
    }
}

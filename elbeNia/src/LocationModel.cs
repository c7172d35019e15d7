/*
 * Holds lat, longi and range as doubles; all start at zero.
 */
namespace elbeNia
{
    public class LocationModel
    {
        public double lat { get; set; } = 0;
        public double longi { get; set; } = 0;
        public double range { get; set; }
    }
}

/*
 * Pairs an int stid with a pKey string as public fields.
 */
namespace elbeNia
{
    public class StripeKeyModel
    {
        public int stid;
        public string pKey;
    }
}

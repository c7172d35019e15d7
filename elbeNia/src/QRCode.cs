namespace elbeNia
{
    /// <summary>
    /// The server's answer to a scanned charge point serial: the site (cpid) it belongs to.
    /// </summary>
    public class QRCode
    {
        public int cpid { get; set; }
    }
}

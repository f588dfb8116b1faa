namespace Daldadex.Common.Utils
{
    /// <summary>
    /// Values that the program sets once and every screen reads.
    /// </summary>
    public static class DaldadexStatic
    {
        /// <summary>The working year.</summary>
        public static int NamLamViec = System.DateTime.Now.Year;

        /// <summary>The path of the voucher window's settings file.</summary>
        public static string pathPrivate = System.IO.Path.Combine(System.AppContext.BaseDirectory, "private_voucher.xml");
    }
}

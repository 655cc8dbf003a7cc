/*
 * class providing option to set user geo location
 */
namespace FyberPlugin
{
    /// <summary>
    /// Plain holder. Both values default to 0 and have no range check.
    /// </summary>
    public class Location
    {
        public double Long { get; set; }

        public double Lat { get; set; }
    }
}

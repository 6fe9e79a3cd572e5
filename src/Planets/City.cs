namespace Planets
{
    /// <summary>
    /// City or other settlement
    /// </summary>
    public class City : SurfaceDetail
    {
        Countries mCountry;

        /// <summary>
        /// Only name, position and country are stored here.
        /// </summary>
        public City(string name, float latitude, float longitude, Countries country, float timeOffset, DSTzones dst = DSTzones.noDST)
            : base(name, latitude, longitude)
        {
            mCountry = country;
        }
        // key is the city name together with its country
        public override string GetKey()
        {
            // Two cities with the same name in different countries get distinct keys, e.g. "Name,
            // Country".
            return msName + ", " + mCountry.ToString();
        }
    }

    public class DayLightSavingsRule
    {
        public DayLightSavingsRule()
        {
        }
    }
}

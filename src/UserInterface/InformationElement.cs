/*
 * Builds the heading and display string for one category of information about a selectable object.
 * The constructor looks up a heading template by the category's integer value and fills in any
 * placeholder. It then computes the data string once. Update recomputes it only for Population,
 * because that value depends on the current Julian date. Static helpers turn distances and day
 * counts into display text.
 */
using System;
using System.Text;

namespace UserInterface
{
    /// <summary>
    /// Holds the heading and formatted data for a piece of information to be displayed.
    /// </summary>
    public class InformationElement
    {
        /// <summary>
        /// Indexed by (int)InformationElementTypes, so the entries must stay in the enum's order;
        /// "{0}" entries are filled in by the constructor.
        /// </summary>
        private static string[] saHeadings = { null, "Population", "Distance From {0}", "Distance From {0}", "{0}", "Order in System", "Orbital Period", "Rotational Period", "Composition", "Diameter", "Axial Tilt", "Apparent Magnitude", "Absolute Magnitude", "Constellation" };
        /// <summary>
        /// Indexed by (int)BodyTypes, so it must match that enum's order.
        /// </summary>
        private static string[] saBodyTypesSimple = { "planet", "planet", "moon", "dwarf planet", "asteroid", "centaur", "kuiper belt object", "star", "satellite", "comet" };
        /// <summary>
        /// Parallel to the values array in formatTime: days, hours, minutes, seconds.
        /// </summary>
        private static string[] saTimeUnits = { "day", "hour", "min", "sec" };

        private ISelectableObject mSelectableObject;
        private InformationElementTypes mCurrentElement;
        private bool mbIsLive;

        private string msHeading;
        private string msData;

        /// <summary>
        /// Create an InformationElement for the given ISelectableObject.
        /// </summary>
        public InformationElement(ISelectableObject selectableObject, InformationElementTypes currentElement)
        {
            InformationElementTypes[] anInfoElements = selectableObject.InformationDisplayable();
            mSelectableObject = selectableObject;
            mCurrentElement = currentElement;

            // Population is the only live category; its value is refreshed on each Update.
            if (mCurrentElement == InformationElementTypes.Population)
            {
                mbIsLive = true;
            }
            else
            {
                mbIsLive = false;
            }

            msHeading = saHeadings[(int)mCurrentElement];

            switch (mCurrentElement)
            {
                case InformationElementTypes.DistanceFromCurrentPlanet:
                    msHeading = string.Format(msHeading, StateManager.currentPlanet.name);
                    break;
                case InformationElementTypes.DistanceFromParent:
                    msHeading = string.Format(msHeading, mSelectableObject.GetParentName());
                    break;
                case InformationElementTypes.SatelliteCount:
                    // Stars get "Orbiting Planets" as the heading and other planets get "Natural
                    // Satellites".
                    Planets.Planet aPlanet = mSelectableObject as Planets.Planet;
                    if (aPlanet != null)
                    {
                        if (aPlanet.type == BodyTypes.Star)
                        {
                            msHeading = string.Format(msHeading, "Orbiting Planets");
                        }
                        else
                        {
                            msHeading = string.Format(msHeading, "Natural Satellites");
                        }
                    }
                    break;
            }
            

            // Computed for every category at construction; only live ones are refreshed later.
            setData();
        }

        public bool isLive
        {
            get { return mbIsLive; }
        }

        public string heading
        {
            get { return msHeading; }
        }

        public string data
        {
            get { return msData; }
        }
        
        /// <summary>
        /// Update this instance.
        /// </summary>
        public void Update()
        {
            if (mbIsLive)
            {
                setData();
            }
        }

        /// <summary>
        /// Set the data string, accordingly to the currently shown element.
        /// </summary>
        private void setData()
        {
            double aDistance;
            DistanceUnits aDistanceUnits;
            string aParentString;

            switch(mCurrentElement)
            {
                case InformationElementTypes.BodyType:
                    msData = mSelectableObject.GetBodyTypeString();
                    break;
                case InformationElementTypes.Population:
                    ulong aPopulation = mSelectableObject.GetPopulation(TimeManager.JulianDate);
                    msData = aPopulation.ToString();
                    break;
                case InformationElementTypes.DistanceFromCurrentPlanet:
                    aDistance = mSelectableObject.GetDistanceFromCurrentPlanet(out aDistanceUnits);
                    msData = formatDistance(aDistance, aDistanceUnits);
                    break;
                case InformationElementTypes.DistanceFromParent:
                    aDistance = mSelectableObject.GetDistanceFromParent(out aDistanceUnits);
                    msData = formatDistance(aDistance, aDistanceUnits);
                    break;
                case InformationElementTypes.SatelliteCount:
                    msData = mSelectableObject.GetSatelliteCount().ToString();
                    break;
                case InformationElementTypes.OrderInSystem:
                    // Moons are numbered relative to their parent and all other bodies from the
                    // Sun. For example, a planet with order 3 gives the ordinal of 3, then "planet
                    // from the Sun".
                    aParentString = mSelectableObject.GetBodyType() == BodyTypes.Moon ? "of " + mSelectableObject.GetParentName() : "from the Sun";
                    msData = string.Format("{0} {1} {2}", StringHelper.NumberToOrdinal(mSelectableObject.GetOrderInSystem()), bodyTypeToSimpleString(mSelectableObject.GetBodyType()), aParentString); 
                    break;
                case InformationElementTypes.OrbitalPeriod:
                    // A fixed Julian date is passed, so this value does not follow simulated time.
                    msData = formatTime(mSelectableObject.GetOrbitalPeriodDays(2451545.0));
                    break;
                case InformationElementTypes.RotationPeriod:
                    msData = formatTime(mSelectableObject.GetRotationPeriodDays());
                    break;
                case InformationElementTypes.Composition:
                    msData = "various stuff";
                    break;
                case InformationElementTypes.Diameter:
                    // The radius is doubled and shown in KM with no unit conversion.
                    msData = formatDistance(mSelectableObject.GetRadius() * 2, DistanceUnits.KM);
                    break;
                case InformationElementTypes.AxialTilt:
                    msData = mSelectableObject.GetAxialTilt().ToString();
                    break;
                case InformationElementTypes.ApparentMagnitude:
                    // The "0.##" format keeps up to two decimals and drops trailing zeros: 1.2345
                    // gives "1.23" and 4.0 gives "4".
                    msData = string.Format("{0:0.##}", mSelectableObject.GetApparentMagnitude());
                    break;
                case InformationElementTypes.AbsoluteMagnitude:
                    msData = string.Format("{0:0.##}", mSelectableObject.GetAbsoluteMagnitude());
                    break;
            }
        }

        private static string bodyTypeToSimpleString(BodyTypes bodyType)
        {
            return saBodyTypesSimple[(int)bodyType];
        }

        private static string formatDistance(double distance, DistanceUnits units)
        {
            double aDistance = distance;
            string aUnit;

            switch (units)
            {
                // Parsecs and any unlisted unit are converted to light years, so 10 parsecs gives
                // "32.62 LY".
                default:
                case DistanceUnits.Parsecs:
                    aDistance = aDistance * 3.26156;
                    aUnit = "LY";
                    break;
                case DistanceUnits.AU:
                    aUnit = "AU";
                    break;
                case DistanceUnits.KM:
                    aUnit = "KM";
                    break;
            }

            return string.Format("{0:0.##} {1}", aDistance, aUnit);
        }

        private static string formatTime(double days)
        {
            StringBuilder aStringBuilder = new StringBuilder();

            // Splits fractional days into whole units. For example, 1.5 days gives 1 day, 12
            // hours, 0 minutes and 0 seconds, and the output is "1 day\n12 hours".
            int aDays = (int)System.Math.Floor(days);
            double aHours = (days - aDays) * 24.0;
            int aHoursFloor = (int)System.Math.Floor(aHours);
            aHours -= aHoursFloor;
            aHours *= 60;
            // Keeps hours within 0 to 23, since whole days are already counted separately.
            aHoursFloor %= 24;
            int aMins = (int)System.Math.Floor(aHours);
            aHours -= aMins;
            aHours *= 60;
            int aSecs = (int)System.Math.Floor(aHours);

            int[] aValues = { aDays, aHoursFloor, aMins, aSecs };
            bool aHasStarted = false;

            for (int i = 0; i < aValues.Length; i++)
            {
                // Zero components are skipped; a period under one second yields an empty string.
                if (aValues[i] > 0)
                {
                    string aUnitString;
                    // Only values above 1 take a plural "s".
                    if (aValues[i] > 1)
                    {
                        aUnitString = saTimeUnits[i] + "s";
                    }
                    else
                    {
                        aUnitString = saTimeUnits[i];
                    }
                    // Components are separated by newlines, with none before the first.
                    if (aHasStarted)
                    {
                        aStringBuilder.Append("\n");
                    }
                    else
                    {
                        aHasStarted = true;
                    }
                    aStringBuilder.AppendFormat("{0} {1}", aValues[i], aUnitString);
                }
            }

            return aStringBuilder.ToString();
        }
    }
}

/*
 * Supplies a fixed table of 64 named surface features through ISurfaceDetailData, built the same
 * way as EnceladusSurfaceDetails. GetData creates an array literal of GeoFeature objects and
 * returns it, taking no input and touching no shared state. Each row gives a name, two numbers, a
 * GeoFeature.Types value, a size-like number and a trailing 0. This table mostly uses other types,
 * such as ElongatedMarking, Region, LowRidge and DarkSpot, and only Pwyll and Taliesin are marked
 * Crater.
 */
namespace Planets
{
    /// <summary>
    /// Stateless like the other ISurfaceDetailData class here. Instances are interchangeable, and
    /// the data exists only inside GetData.
    /// </summary>
    public class EuropaSurfaceDetails: ISurfaceDetailData
    {
        /// <summary>
        /// Allocates one new array and 64 new GeoFeature instances on every call. Results from
        /// separate calls share no elements, and edits a caller makes to one result never show up
        /// in the next.
        /// </summary>
        public SurfaceDetail[] GetData()
        {
            // Every element is a GeoFeature stored under the SurfaceDetail element type, so
            // type-specific members need a cast. The fifth number spans more than sixtyfold, from
            // 57 (Rathmore Chaos) to 3548 (Cadmus Linea). The first number runs from -75.8
            // (Astypalaea Linea) to 65.4 (Sharpitor Linea), with Powys Regio at exactly 0. The
            // second runs from 25.5 (Callanish) to 359.9 (Butterdon Linea). Region rows use round
            // values such as 20 and 40, and the last argument is .0f in every row.
            SurfaceDetail[] surfaceDetails = new SurfaceDetail[]{
            new GeoFeature ("Adonis Linea", -61f, 237.4f, GeoFeature.Types.ElongatedMarking, 1560f, .0f),
            new GeoFeature ("Agave Linea", 12.8f, 86.9f, GeoFeature.Types.ElongatedMarking, 1440f, .0f),
            new GeoFeature ("Agenor Linea", -43.8f, 146.5f, GeoFeature.Types.ElongatedMarking, 1496f, .0f),
            new GeoFeature ("Alphesiboea Linea", -25.1f, 184.1f, GeoFeature.Types.ElongatedMarking, 1438f, .0f),
            new GeoFeature ("Androgeos Linea", 11.7f, 80.7f, GeoFeature.Types.ElongatedMarking, 723f, .0f),
            new GeoFeature ("Annwn Regio", 20f, 40f, GeoFeature.Types.Region, 2300f, .0f),
            new GeoFeature ("Argadnel Regio", -14.6f, 151.5f, GeoFeature.Types.Region, 1900f, .0f),
            new GeoFeature ("Argiope Linea", -1.7f, 164.4f, GeoFeature.Types.ElongatedMarking, 689f, .0f),
            new GeoFeature ("Asterius Linea", 14.9f, 89.2f, GeoFeature.Types.ElongatedMarking, 1943f, .0f),
            new GeoFeature ("Astypalaea Linea", -75.8f, 147.9f, GeoFeature.Types.ElongatedMarking, 817f, .0f),
            new GeoFeature ("Autonoe Linea", 18.2f, 194.9f, GeoFeature.Types.ElongatedMarking, 760f, .0f),
            new GeoFeature ("Balgatan Regio", -50f, 330f, GeoFeature.Types.Region, 2500f, .0f),
            new GeoFeature ("Belus Linea", 9.3f, 128.6f, GeoFeature.Types.ElongatedMarking, 2437f, .0f),
            new GeoFeature ("Butterdon Linea", -44.7f, 359.9f, GeoFeature.Types.ElongatedMarking, 1900f, .0f),
            new GeoFeature ("Cadmus Linea", 38.7f, 168.3f, GeoFeature.Types.ElongatedMarking, 3548f, .0f),
            new GeoFeature ("Callanish", -16.7f, 25.5f, GeoFeature.Types.RingedFeature, 107f, .0f),
            new GeoFeature ("Chthonius Linea", -1.4f, 55.8f, GeoFeature.Types.ElongatedMarking, 2180f, .0f),
            new GeoFeature ("Cilicia Flexus", -59.5f, 188.3f, GeoFeature.Types.LowRidge, 1312f, .0f),
            new GeoFeature ("Conamara Chaos", 9.7f, 87.3f, GeoFeature.Types.BrokenTerrain, 143.7f, .0f),
            new GeoFeature ("Corick Linea", 17.8f, 341.7f, GeoFeature.Types.ElongatedMarking, 1300f, .0f),
            new GeoFeature ("Cyclades Macula", -62.5f, 168.7f, GeoFeature.Types.DarkSpot, 107f, .0f),
            new GeoFeature ("Delphi Flexus", -68.2f, 185.9f, GeoFeature.Types.LowRidge, 793f, .0f),
            new GeoFeature ("Drizzlecomb Linea", 7.7f, 248.3f, GeoFeature.Types.ElongatedMarking, 1500f, .0f),
            new GeoFeature ("Drumskinny Linea", 48.3f, 199f, GeoFeature.Types.ElongatedMarking, 1375f, .0f),
            new GeoFeature ("Dyfed Regio", 10f, 110f, GeoFeature.Types.Region, 1750f, .0f),
            new GeoFeature ("Echion Linea", -11.6f, 174.8f, GeoFeature.Types.ElongatedMarking, 1026f, .0f),
            new GeoFeature ("Euphemus Linea", -11.4f, 314.3f, GeoFeature.Types.ElongatedMarking, 1250f, .0f),
            new GeoFeature ("Falga Regio", 30f, 150f, GeoFeature.Types.Region, 2500f, .0f),
            new GeoFeature ("Gortyna Flexus", -42.1f, 215.4f, GeoFeature.Types.LowRidge, 940f, .0f),
            new GeoFeature ("Harmonia Linea", 28f, 188.3f, GeoFeature.Types.ElongatedMarking, 1154f, .0f),
            new GeoFeature ("Hyperenor Linea", -12.1f, 35.6f, GeoFeature.Types.ElongatedMarking, 2996f, .0f),
            new GeoFeature ("Ino Linea", -1.7f, 185.4f, GeoFeature.Types.ElongatedMarking, 1515f, .0f),
            new GeoFeature ("Katreus Linea", -38.8f, 146.7f, GeoFeature.Types.ElongatedMarking, 195f, .0f),
            new GeoFeature ("Kennet Linea", -41f, 48f, GeoFeature.Types.ElongatedMarking, 3200f, .0f),
            new GeoFeature ("Libya Linea", -54f, 179f, GeoFeature.Types.ElongatedMarking, 366f, .0f),
            new GeoFeature ("Mehen Linea", 56f, 123.3f, GeoFeature.Types.ElongatedMarking, 1500f, .0f),
            new GeoFeature ("Merrivale Linea", -41f, 60.5f, GeoFeature.Types.ElongatedMarking, 1600f, .0f),
            new GeoFeature ("Minos Linea", 47.2f, 164.8f, GeoFeature.Types.ElongatedMarking, 2170f, .0f),
            new GeoFeature ("Moytura Regio", -50f, 65.7f, GeoFeature.Types.Region, 483f, .0f),
            new GeoFeature ("Murias Chaos", 22.4f, 276.2f, GeoFeature.Types.BrokenTerrain, 116f, .0f),
            new GeoFeature ("Onga Linea", -38.7f, 148.7f, GeoFeature.Types.ElongatedMarking, 870f, .0f),
            new GeoFeature ("Pelorus Linea", -19.8f, 171.7f, GeoFeature.Types.ElongatedMarking, 1535f, .0f),
            new GeoFeature ("Phineus Linea", -29.8f, 40.1f, GeoFeature.Types.ElongatedMarking, 2004f, .0f),
            new GeoFeature ("Phoenix Linea", 16.6f, 171.2f, GeoFeature.Types.ElongatedMarking, 1621f, .0f),
            new GeoFeature ("Powys Regio", 0f, 215f, GeoFeature.Types.Region, 2000f, .0f),
            new GeoFeature ("Pwyll", -25.2f, 88.6f, GeoFeature.Types.Crater, 45f, .0f),
            new GeoFeature ("Rathmore Chaos", 25.4f, 285f, GeoFeature.Types.BrokenTerrain, 57f, .0f),
            new GeoFeature ("Rhadamanthys Linea", 19.3f, 159.5f, GeoFeature.Types.ElongatedMarking, 1747f, .0f),
            new GeoFeature ("Sarpedon Linea", -49.5f, 267.1f, GeoFeature.Types.ElongatedMarking, 900f, .0f),
            new GeoFeature ("Sharpitor Linea", 65.4f, 188.3f, GeoFeature.Types.ElongatedMarking, 1650f, .0f),
            new GeoFeature ("Sidon Flexus", -66.4f, 176.6f, GeoFeature.Types.LowRidge, 1133f, .0f),
            new GeoFeature ("Sparti Linea", 59.3f, 114.5f, GeoFeature.Types.ElongatedMarking, 1600f, .0f),
            new GeoFeature ("Staldon Linea", -0.8f, 332.6f, GeoFeature.Types.ElongatedMarking, 1525f, .0f),
            new GeoFeature ("Taliesin", -22.8f, 222f, GeoFeature.Types.Crater, 50f, .0f),
            new GeoFeature ("Tara Regio", -10f, 285f, GeoFeature.Types.Region, 1780f, .0f),
            new GeoFeature ("Tectamus Linea", 26.9f, 160.8f, GeoFeature.Types.ElongatedMarking, 2096f, .0f),
            new GeoFeature ("Telephassa Linea", -0.8f, 182.8f, GeoFeature.Types.ElongatedMarking, 777f, .0f),
            new GeoFeature ("Thera Macula", -46.7f, 178.8f, GeoFeature.Types.DarkSpot, 95f, .0f),
            new GeoFeature ("Thrace Macula", -45.9f, 187.9f, GeoFeature.Types.DarkSpot, 180.2f, .0f),
            new GeoFeature ("Thynia Linea", -59.2f, 205.5f, GeoFeature.Types.ElongatedMarking, 412.6f, .0f),
            new GeoFeature ("Tormsdale Linea", 47.7f, 102f, GeoFeature.Types.ElongatedMarking, 875f, .0f),
            new GeoFeature ("Tyre", 33.6f, 213.4f, GeoFeature.Types.RingedFeature, 149f, .0f),
            new GeoFeature ("Udaeus Linea", 48.6f, 120.6f, GeoFeature.Types.ElongatedMarking, 2050f, .0f),
            new GeoFeature ("Yelland Linea", -16.7f, 164f, GeoFeature.Types.ElongatedMarking, 186f, .0f)
            };

            // Returns the array itself without copying. It is never null and always has 64
            // elements, so indexes 0 through 63 are valid on every result.
            return surfaceDetails;
        }
    }
}

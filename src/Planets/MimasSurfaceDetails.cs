/*
 * Supplies Mimas's fixed set of named surface points as an array built from literals on each
 * GetData call, with no state kept between calls. Every entry is a GeoFeature, so no DateTime and
 * no System import are needed.
 */
namespace Planets
{
    /// <summary>
    /// GetData is the only member; with no fields, any instance returns the same contents.
    /// </summary>
    public class MimasSurfaceDetails : ISurfaceDetailData
    {
        /// <summary>
        /// GetData returns 43 GeoFeature entries of types Crater, Chasm and CraterChain, all with 0
        /// as the final number. Elaine and Tristram pass the integer literals 253 and 334 as second
        /// numbers. C# converts these implicitly to float, so they behave exactly like 253f and
        /// 334f.
        /// </summary>
        public SurfaceDetail[] GetData()
        {
            // Tintagil Catena and Tintagil Chasma share every number and differ only in name and
            // type, so position alone does not identify an entry here. Names are distinct within
            // this array, but "Herschel" also names a Mars entry, so matching by name across
            // bodies can find more than one. First numbers run from -74.93 to 47.84 and second
            // numbers from 12.51 to 359.94.
            SurfaceDetail[] surfaceDetails = new SurfaceDetail[]
            {
                // Geo features.
                new GeoFeature("Accolon", -70.56f, 175.59f, GeoFeature.Types.Crater, 48f, 0f),
                new GeoFeature("Arthur", -35.4f, 163.96f, GeoFeature.Types.Crater, 64f, 0f),
                new GeoFeature("Avalon Chasma", 35f, 213f, GeoFeature.Types.Chasm, 120f, 0f),
                new GeoFeature("Balin", 14.71f, 277.49f, GeoFeature.Types.Crater, 35f, 0f),
                new GeoFeature("Ban", 43.93f, 199.25f, GeoFeature.Types.Crater, 37f, 0f),
                new GeoFeature("Bedivere", 9.57f, 210.58f, GeoFeature.Types.Crater, 25f, 0f),
                new GeoFeature("Bors", 41.82f, 187.7f, GeoFeature.Types.Crater, 34f, 0f),
                new GeoFeature("Camelot Chasma", -43f, 336.6f, GeoFeature.Types.Chasm, 150f, 0f),
                new GeoFeature("Dagonet", 47.84f, 98.38f, GeoFeature.Types.Crater, 28f, 0f),
                new GeoFeature("Dynas", 2.35f, 279.29f, GeoFeature.Types.Crater, 35f, 0f),
                new GeoFeature("Elaine", 46.33f, 253, GeoFeature.Types.Crater, 21f, 0f),
                new GeoFeature("Gaheris", -44.57f, 61.81f, GeoFeature.Types.Crater, 23f, 0f),
                new GeoFeature("Galahad", -45.32f, 214.69f, GeoFeature.Types.Crater, 34f, 0f),
                new GeoFeature("Gareth", -43.06f, 72.22f, GeoFeature.Types.Crater, 23f, 0f),
                new GeoFeature("Gawain", -58.54f, 98.92f, GeoFeature.Types.Crater, 27f, 0f),
                new GeoFeature("Gwynevere", -17.6f, 36.3f, GeoFeature.Types.Crater, 42f, 0f),
                new GeoFeature("Herschel", -1.38f, 248.24f, GeoFeature.Types.Crater, 139f, 0f),
                new GeoFeature("Igraine", -41.99f, 128.79f, GeoFeature.Types.Crater, 38f, 0f),
                new GeoFeature("Iseult", -47.24f, 326.22f, GeoFeature.Types.Crater, 21f, 0f),
                new GeoFeature("Kay", 44.61f, 239.46f, GeoFeature.Types.Crater, 24f, 0f),
                new GeoFeature("Lamerok", -62.27f, 70.82f, GeoFeature.Types.Crater, 20f, 0f),
                new GeoFeature("Launcelot", -9.46f, 31.51f, GeoFeature.Types.Crater, 30f, 0f),
                new GeoFeature("Lot", -31.46f, 128.4f, GeoFeature.Types.Crater, 22f, 0f),
                new GeoFeature("Lucas", 40.75f, 139.65f, GeoFeature.Types.Crater, 40f, 0f),
                new GeoFeature("Marhaus", -8.96f, 359.94f, GeoFeature.Types.Crater, 34f, 0f),
                new GeoFeature("Mark", -26.28f, 51.68f, GeoFeature.Types.Crater, 20.8f, 0f),
                new GeoFeature("Melyodas", -74.93f, 282.81f, GeoFeature.Types.Crater, 40f, 0f),
                new GeoFeature("Merlin", -38.43f, 140.99f, GeoFeature.Types.Crater, 37f, 0f),
                new GeoFeature("Modred", 4.15f, 140.32f, GeoFeature.Types.Crater, 26f, 0f),
                new GeoFeature("Morgan", 24.21f, 115.02f, GeoFeature.Types.Crater, 43f, 0f),
                new GeoFeature("Nero", -0.36f, 52.7f, GeoFeature.Types.Crater, 22f, 0f),
                new GeoFeature("Oeta Chasma", 19f, 237.3f, GeoFeature.Types.Chasm, 110f, 0f),
                new GeoFeature("Ossa Chasma", -23.56f, 56.25f, GeoFeature.Types.Chasm, 95f, 0f),
                new GeoFeature("Palomides", 3.39f, 198f, GeoFeature.Types.Crater, 10f, 0f),
                new GeoFeature("Pangea Chasma", -28.12f, 19.59f, GeoFeature.Types.Chasm, 150f, 0f),
                new GeoFeature("Pelion Chasma", -25.31f, 109.92f, GeoFeature.Types.Chasm, 100f, 0f),
                new GeoFeature("Pellinore", 29.76f, 224.55f, GeoFeature.Types.Crater, 36f, 0f),
                new GeoFeature("Percivale", -3.01f, 181.14f, GeoFeature.Types.Crater, 20f, 0f),
                new GeoFeature("Royns", 32.46f, 12.51f, GeoFeature.Types.Crater, 22.1f, 0f),
                new GeoFeature("Tintagil Catena", -51.76f, 146.65f, GeoFeature.Types.CraterChain, 55f, 0f),
                new GeoFeature("Tintagil Chasma", -51.76f, 146.65f, GeoFeature.Types.Chasm, 55f, 0f),
                new GeoFeature("Tristram", -52.32f, 334, GeoFeature.Types.Crater, 20f, 0f),
                new GeoFeature("Uther", -35.16f, 109.83f, GeoFeature.Types.Crater, 34f, 0f),
            };

            // Returns the array just built; each call creates a new array and new GeoFeature
            // objects, so changes a caller makes to the array don't carry over.
            return surfaceDetails;
        }
    }
}

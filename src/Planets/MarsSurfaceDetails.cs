/*
 * Supplies a fixed catalogue of named Mars surface points as one array of SurfaceDetail objects,
 * built from literal values each time GetData is called. Terrain entries come first as GeoFeature
 * objects. They are followed by LandingSite objects, each carrying a Countries value, a DateTime
 * and a flag. Nothing is read from outside and no state is kept between calls, so call order
 * doesn't matter and every caller gets identical contents. The System import is needed only for
 * DateTime.
 */
using System;

namespace Planets
{
    /// <summary>
    /// Implementing ISurfaceDetailData lets this class be used wherever that interface type is
    /// expected, alongside the Mercury and Mimas classes that implement it the same way. Its single
    /// member is GetData, and with no fields there is nothing to set up before calling it.
    /// </summary>
    public class MarsSurfaceDetails : ISurfaceDetailData
    {
        /// <summary>
        /// GetData builds 113 entries: 101 GeoFeature objects followed by 12 LandingSite objects.
        /// Each GeoFeature passes a name, two numbers, a GeoFeature.Types value and two more
        /// numbers. Across all 101, the first number lies between -83.35 and 87.32 and the second
        /// between 3.92 and 356.86. The last number is 0 except on seven Mountain and DomedHill
        /// entries, such as 21.00 on Olympus Mons and 4.5 on Albor Tholus. Mare Australe, the only
        /// Albedo entry, has 0 in both trailing numbers.
        /// </summary>
        public SurfaceDetail[] GetData()
        {
            // Entries are grouped by kind and sorted by name within each group; nothing here
            // depends on that order, but it fixes each entry's index. Landing-site second numbers
            // span -313 to 354.4734, eight negative (such as -33.55) and four positive (such as
            // 137.4417), unlike the all-positive GeoFeature range. The flag is false for the four
            // names ending in "Crash Site" and true for the other eight. Each DateTime is built
            // from year, month and day only, so its time is midnight and its Kind is Unspecified.
            SurfaceDetail[] surfaceDetails = new SurfaceDetail[]
            {
                // Geo features.
                new GeoFeature("Acidalia Planitia", 49.76f, 339.26f, GeoFeature.Types.LowPlain, 3362.97f, 0f),
                new GeoFeature("Aeolis Mons", -5.08f, 137.85f, GeoFeature.Types.Mountain, 88.99f, 5.5f),
                new GeoFeature("Aeolis Planum", -1.14f, 144.76f, GeoFeature.Types.Plateau, 852.81f, 0f),
                new GeoFeature("Alba Mons", 41.08f, 249.29f, GeoFeature.Types.Mountain, 548.02f, 0f),
                new GeoFeature("Albor Tholus", 18.87f, 150.47f, GeoFeature.Types.DomedHill, 158.38f, 4.5f),
                new GeoFeature("Amazonis Planitia", 25.75f, 197.09f, GeoFeature.Types.LowPlain, 2809.04f, 0f),
                new GeoFeature("Anseris Mons", -29.81f, 86.65f, GeoFeature.Types.Mountain, 52.51f, 4.2f),
                new GeoFeature("Antoniadi", 21.38f, 60.83f, GeoFeature.Types.Crater, 400.95f, 0f),
                new GeoFeature("Aonia Terra", -60.20f, 262.95f, GeoFeature.Types.LandMass, 3873.48f, 0f),
                new GeoFeature("Apollinaris Mons", -9.17f, 174.79f, GeoFeature.Types.Mountain, 275.40f, 0f),
                new GeoFeature("Arabia Terra", 21.25f, 5.72f, GeoFeature.Types.LandMass, 4851.74f, 0f),
                new GeoFeature("Arcadia Planitia", 47.19f, 184.31f, GeoFeature.Types.LowPlain, 1871.97f, 0f),
                new GeoFeature("Ares Vallis", 10.29f, 334.39f, GeoFeature.Types.Valley, 1757.67f, 0f),
                new GeoFeature("Argentea Planum", -72.49f, 298.33f, GeoFeature.Types.Plateau, 1370.64f, 0f),
                new GeoFeature("Argyre Planitia", -49.84f, 316.69f, GeoFeature.Types.LowPlain, 892.93f, 0f),
                new GeoFeature("Arsia Mons", -8.26f, 239.91f, GeoFeature.Types.Mountain, 470.00f, 16.00f),
                new GeoFeature("Ascraeus Mons", 11.92f, 255.92f, GeoFeature.Types.Mountain, 456.40f, 18.00f),
                new GeoFeature("Aurorae Chaos", -8.47f, 325.19f, GeoFeature.Types.BrokenTerrain, 713.92f, 0f),
                new GeoFeature("Candor Chasma", -6.53f, 289.22f, GeoFeature.Types.Chasm, 810.61f, 0f),
                new GeoFeature("Capri Chasma", -8.27f, 317.93f, GeoFeature.Types.Chasm, 1471.56f, 0f),
                new GeoFeature("Cassini", 23.35f, 32.11f, GeoFeature.Types.Crater, 408.23f, 0f),
                new GeoFeature("Ceraunius Tholus", 24.00f, 262.75f, GeoFeature.Types.DomedHill, 128.58f, 0f),
                new GeoFeature("Cerberus Tholi", 4.48f, 164.41f, GeoFeature.Types.DomedHill, 698.00f, 0f),
                new GeoFeature("Chasma Boreale", 82.54f, 312.36f, GeoFeature.Types.Chasm, 459.88f, 0f),
                new GeoFeature("Choyr", -32.43f, 18.72f, GeoFeature.Types.Crater, 36.42f, 0f),
                new GeoFeature("Chryse Chaos", 9.86f, 322.81f, GeoFeature.Types.BrokenTerrain, 658.89f, 0f),
                new GeoFeature("Chryse Planitia", 28.43f, 319.69f, GeoFeature.Types.LowPlain, 1542.44f, 0f),
                new GeoFeature("Copernicus", -48.84f, 191.17f, GeoFeature.Types.Crater, 301.83f, 0f),
                new GeoFeature("Coprates Chasma", -13.37f, 299.26f, GeoFeature.Types.Chasm, 958.31f, 0f),
                new GeoFeature("Daedalia Planum", -18.35f, 234.05f, GeoFeature.Types.Plateau, 1922.02f, 0f),
                new GeoFeature("Dao Vallis", -37.61f, 88.89f, GeoFeature.Types.Valley, 794.00f, 0f),
                new GeoFeature("Dollfus", -21.59f, 355.74f, GeoFeature.Types.Crater, 363.08f, 0f),
                new GeoFeature("Elysium Mons", 25.02f, 147.21f, GeoFeature.Types.Mountain, 401.00f, 12.50f),
                new GeoFeature("Elysium Planitia", 2.98f, 154.74f, GeoFeature.Types.LowPlain, 3000.79f, 0f),
                new GeoFeature("Eos Chasma", -12.15f, 320.83f, GeoFeature.Types.Chasm, 1305.69f, 0f),
                new GeoFeature("Gale", -5.37f, 137.81f, GeoFeature.Types.Crater, 154.08f, 0f),
                new GeoFeature("Galle", -50.63f, 329.00f, GeoFeature.Types.Crater, 223.53f, 0f),
                new GeoFeature("Greeley", -36.79f, 3.92f, GeoFeature.Types.Crater, 457.45f, 0f),
                new GeoFeature("Gusev", -14.53f, 175.52f, GeoFeature.Types.Crater, 158.12f, 0f),
                new GeoFeature("Hadriacus Mons", -31.29f, 91.86f, GeoFeature.Types.Mountain, 450.00f, 0f),
                new GeoFeature("Hecates Tholus", 32.12f, 150.24f, GeoFeature.Types.DomedHill, 181.57f, 0f),
                new GeoFeature("Hellas Planitia", -42.43f, 70.50f, GeoFeature.Types.LowPlain, 2299.16f, 0f),
                new GeoFeature("Herschel", -14.48f, 129.89f, GeoFeature.Types.Crater, 297.92f, 0f),
                new GeoFeature("Hesperia Planum", -21.42f, 109.89f, GeoFeature.Types.Plateau, 1601.73f, 0f),
                new GeoFeature("Huygens", -13.88f, 55.58f, GeoFeature.Types.Crater, 467.25f, 0f),
                new GeoFeature("Icaria Planum", -43.27f, 253.96f, GeoFeature.Types.Plateau, 566.59f, 0f),
                new GeoFeature("Isidis Planitia", 13.94f, 88.38f, GeoFeature.Types.LowPlain, 1224.58f, 0f),
                new GeoFeature("Ius Chasma", -7.29f, 275.61f, GeoFeature.Types.Chasm, 839.91f, 0f),
                new GeoFeature("Janssen", 2.69f, 37.61f, GeoFeature.Types.Crater, 153.63f, 0f),
                new GeoFeature("Kasei Valles", 25.14f, 297.12f, GeoFeature.Types.Valley, 1580.00f, 0f),
                new GeoFeature("Kepler", -46.69f, 140.98f, GeoFeature.Types.Crater, 228.24f, 0f),
                new GeoFeature("Libya Montes", 1.44f, 88.23f, GeoFeature.Types.Mountain, 1043.63f, 0f),
                new GeoFeature("Lomonosov", 65.04f, 350.76f, GeoFeature.Types.Crater, 130.53f, 0f),
                new GeoFeature("Lowell", -51.96f, 278.5f, GeoFeature.Types.Crater, 202.22f, 0f),
                new GeoFeature("Lunae Planum", 10.79f, 294.49f, GeoFeature.Types.Plateau, 1817.66f, 0f),
                new GeoFeature("Maja Valles", 10.23f, 301.62f, GeoFeature.Types.Valley, 1515.00f, 0f),
                new GeoFeature("Malea Planum", -65.82f, 62.94f, GeoFeature.Types.Plateau, 872.47f, 0f),
                new GeoFeature("Mamers Valles", 40.65f, 17.94f, GeoFeature.Types.Valley, 1020.00f, 0f),
                new GeoFeature("Mare Australe", -59.71f, 350f, GeoFeature.Types.Albedo, 0f, 0f),
                new GeoFeature("Margaritifer Terra", -1.85f, 335.08f, GeoFeature.Types.LandMass, 2733.22f, 0f),
                new GeoFeature("Marikh Vallis", -19.16f, 4.32f, GeoFeature.Types.Valley, 1147.22f, 0f),
                new GeoFeature("Marte Vallis", 14.08f, 182.9f, GeoFeature.Types.Valley, 231.43f, 0f),
                new GeoFeature("Meridiani Planum", -0.04f, 356.86f, GeoFeature.Types.Plateau, 1058.53f, 0f),
                new GeoFeature("Mie", 48.16f, 139.65f, GeoFeature.Types.Crater, 100.91f, 0f),
                new GeoFeature("Milankovic", 54.46f, 213.42f, GeoFeature.Types.Crater, 113.51f, 0f),
                new GeoFeature("Nereidum Montes", -37.57f, 316.79f, GeoFeature.Types.Mountain, 1142.58f, 0f),
                new GeoFeature("Newton", -40.50f, 201.97f, GeoFeature.Types.Crater, 299.94f, 0f),
                new GeoFeature("Nili Tholus", 9.15f, 67.35f, GeoFeature.Types.DomedHill, 7.00f, 0f),
                new GeoFeature("Olympia Planum", 82.18f, 188.81f, GeoFeature.Types.Plateau, 804.39f, 0f),
                new GeoFeature("Olympus Mons", 18.65f, 226.20f, GeoFeature.Types.Mountain, 610.13f, 21.00f),
                new GeoFeature("Ophir Chasma", -4.00f, 287.65f, GeoFeature.Types.Chasm, 314.71f, 0f),
                new GeoFeature("Pavonis Mons", 1.48f, 247.04f, GeoFeature.Types.Mountain, 366.53f, 0f),
                new GeoFeature("Phlegra Montes", 40.40f, 163.71f, GeoFeature.Types.Mountain, 1350.65f, 0f),
                new GeoFeature("Planum Australe", -83.35f, 157.70f, GeoFeature.Types.Plateau, 1429.87f, 0f),
                new GeoFeature("Planum Boreum", 87.32f, 54.96f, GeoFeature.Types.Plateau, 354.63f, 0f),
                new GeoFeature("Russell", -54.50f, 12.43f, GeoFeature.Types.Crater, 135.08f, 0f),
                new GeoFeature("Scandia Tholi", 73.91f, 201.28f, GeoFeature.Types.DomedHill, 398.27f, 0f),
                new GeoFeature("Schiaparelli", -2.71f, 16.77f, GeoFeature.Types.Crater, 458.52f, 0f),
                new GeoFeature("Schmidt", -72.07f, 282.10f, GeoFeature.Types.Crater, 201.35f, 0f),
                new GeoFeature("Shalbatana Vallis", 7.33f, 317.91f, GeoFeature.Types.Valley, 1029.00f, 0f),
                new GeoFeature("Simud Valles", 19.09f, 321.99f, GeoFeature.Types.Valley, 987.99f, 0f),
                new GeoFeature("Sinai Planum", -13.72f, 272.24f, GeoFeature.Types.Plateau, 901.44f, 0f),
                new GeoFeature("Solis Planum", -26.40f, 270.33f, GeoFeature.Types.Plateau, 1811.23f, 0f),
                new GeoFeature("Syria Planum", -12.09f, 256.10f, GeoFeature.Types.Plateau, 735.74f, 0f),
                new GeoFeature("Syrtis Major Planum", 9.20f, 67.10f, GeoFeature.Types.Plateau, 1214.86f, 0f),
                new GeoFeature("Tartarus Montes", 15.46f, 167.54f, GeoFeature.Types.Mountain, 1086.46f, 0f),
                new GeoFeature("Tempe Terra", 38.69f, 289.39f, GeoFeature.Types.LandMass, 1954.94f, 0f),
                new GeoFeature("Terby", -27.96f, 74.14f, GeoFeature.Types.Crater, 171.50f, 0f),
                new GeoFeature("Terra Sabaea", 2.72f, 51.30f, GeoFeature.Types.LandMass, 4688.44f, 0f),
                new GeoFeature("Terra Sirenum", -39.49f, 205.85f, GeoFeature.Types.LandMass, 3635.18f, 0f),
                new GeoFeature("Tharsis Montes", 1.57f, 247.42f, GeoFeature.Types.Mountain, 2058.91f, 0f),
                new GeoFeature("Tharsis Tholus", 13.25f, 269.31f, GeoFeature.Types.DomedHill, 149.30f, 0f),
                new GeoFeature("Tikhonravov", 13.28f, 35.93f, GeoFeature.Types.Crater, 343.70f, 0f),
                new GeoFeature("Tiu Valles", 16.23f, 325.14f, GeoFeature.Types.Valley, 1720.00f, 0f),
                new GeoFeature("Tyrrhena Terra", -11.90f, 88.84f, GeoFeature.Types.LandMass, 2470.14f, 0f),
                new GeoFeature("Tyrrhenus Mons", -21.63f, 105.88f, GeoFeature.Types.Mountain, 269.77f, 0f),
                new GeoFeature("Uranius Mons", 26.90f, 267.85f, GeoFeature.Types.Mountain, 265.17f, 0f),
                new GeoFeature("Uranius Tholus", 26.25f, 262.43f, GeoFeature.Types.DomedHill, 61.39f, 0f),
                new GeoFeature("Utopia Planitia", 46.74f, 117.52f, GeoFeature.Types.LowPlain, 3560.45f, 0f),
                new GeoFeature("Valles Marineris", -14.01f, 301.41f, GeoFeature.Types.Valley, 3761.28f, 0f),
                new GeoFeature("Xanthe Terra", 1.6f, 311.95f, GeoFeature.Types.LandMass, 1867.65f, 0f),

                // Landing sites.
                new LandingSite("Beagle 2 Crash Site", 11.5265f, 90.4295f, Countries.United_Kingdom, new DateTime(2003, 12, 25), false),
                new LandingSite("Mars 2 Crash Site", -45f, -313f, Countries.Russian_Federation, new DateTime(1971, 11, 27), false),
                new LandingSite("Mars 3", -45f, -158f, Countries.Russian_Federation, new DateTime(1971, 12, 2), true),
                new LandingSite("Mars 6 Crash Site", -23.9f, -19.42f, Countries.Russian_Federation, new DateTime(1974, 3, 12), false),
                new LandingSite("Mars Pathfinder", 19.33f, -33.55f, Countries.United_States, new DateTime(1997, 7, 4), true),
                new LandingSite("Mars Polar Lander Crash Site", -76f, -195f, Countries.United_States, new DateTime(1999, 12, 3), false),
                new LandingSite("Mars Science Laboratory", -4.5895f, 137.4417f, Countries.United_States, new DateTime(2012, 8, 6), true),
                new LandingSite("Opportunity Rover", -1.9f, 354.4734f, Countries.United_States, new DateTime(2004, 1, 25), true),
                new LandingSite("Phoenix Mars Lander", 68.22f, -125.7f, Countries.United_States, new DateTime(2008, 5, 25), true),
                new LandingSite("Spirit Rover", -14.5718f, 175.4785f, Countries.United_States, new DateTime(2004, 1, 4), true),
                new LandingSite("Viking 1 lander", 22.697f, -48.222f, Countries.United_States, new DateTime(1976, 7, 20), true),
                new LandingSite("Viking 2 lander", 48.269f, -225.99f, Countries.United_States, new DateTime(1976, 9, 3), true),
            };

            // The array expression above runs again on every call, so each call returns a new
            // array; reordering or overwriting its slots has no effect on later calls. Names are
            // distinct within this array, but positions can sit close together: Aeolis Mons
            // (-5.08, 137.85) and Gale (-5.37, 137.81) differ by less than a third in each number.
            // A position match alone may therefore not single out one entry.
            return surfaceDetails;
        }
    }
}

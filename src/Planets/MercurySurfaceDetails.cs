/*
 * Supplies Mercury's fixed set of named surface points as an array of SurfaceDetail objects,
 * created from literals on every GetData call with no shared state. Unlike the Mars data, it has
 * no separate landing-site section. Its one LandingSite sits among the GeoFeature entries in
 * alphabetical position, and the System import is there for that entry's DateTime.
 */
using System;

namespace Planets
{
    /// <summary>
    /// The only member is GetData; with no fields, every instance is interchangeable and needs no
    /// setup.
    /// </summary>
    public class MercurySurfaceDetails : ISurfaceDetailData
    {
        /// <summary>
        /// GetData returns 56 entries: 55 GeoFeature objects and one LandingSite. The GeoFeature
        /// types here include Ridge, CraterChain and Trench, which the Mars list doesn't use. The
        /// last GeoFeature number is 0 everywhere except on Caloris Montes, which has 2.
        /// </summary>
        public SurfaceDetail[] GetData()
        {
            // Sorting by name puts the LandingSite at index 26, between Mendes Pinto and
            // Michelangelo, so landing sites here are found by checking each element's type rather
            // than by reading a trailing block. That entry's flag is true even though its name
            // ends in "Crash Site", unlike the Mars crash-site entries. GeoFeature first numbers
            // run from -69.86 to 81.1 and second numbers from 12.7 to 357.5, while the LandingSite
            // uses -149.9.
            SurfaceDetail[] surfaceDetails = new SurfaceDetail[]
            {
                // Geo features.
                new GeoFeature("Aneirin", -27.33f, 357.5f, GeoFeature.Types.Crater, 466.62f, 0f),
                new GeoFeature("Angkor Vallis", 57.28f, 114.04f, GeoFeature.Types.Valley, 94.96f, 0f),
                new GeoFeature("Antoniadi Dorsum", 27.20f, 330.35f, GeoFeature.Types.Ridge, 359.40f, 0f),
                new GeoFeature("Arecibo Catena", -27.58f, 331.71f, GeoFeature.Types.CraterChain, 139.79f, 0f),
                new GeoFeature("Bach", -69.86f, 256.99f, GeoFeature.Types.Crater, 214.29f, 0f),
                new GeoFeature("Beethoven", -20.81f, 236.1f, GeoFeature.Types.Crater, 630.38f, 0f),
                new GeoFeature("Borealis Planitia", 74.7f, 279.91f, GeoFeature.Types.LowPlain, 802.94f, 0f),
                new GeoFeature("Budh Planitia", 19.52f, 209.54f, GeoFeature.Types.LowPlain, 816.25f, 0f),
                new GeoFeature("Cahokia Vallis", 65.55f, 126.94f, GeoFeature.Types.Valley, 76.95f, 0f),
                new GeoFeature("Caloris Montes", 31.46f, 185.85f, GeoFeature.Types.Mountain, 1023.45f, 2f),
                new GeoFeature("Caloris Planitia", 32.57f, 162.31f, GeoFeature.Types.LowPlain, 685.17f, 0f),
                new GeoFeature("Caral Vallis", 62.62f, 129.39f, GeoFeature.Types.Valley, 64.09f, 0f),
                new GeoFeature("Copland", 37.62f, 73.12f, GeoFeature.Types.Crater, 208.71f, 0f),
                new GeoFeature("Debussy", -33.93f, 12.7f, GeoFeature.Types.Crater, 80.16f, 0f),
                new GeoFeature("Dostoevskij", -44.87f, 182.76f, GeoFeature.Types.Crater, 430.35f, 0f),
                new GeoFeature("Ellington", -12.85f, 26.18f, GeoFeature.Types.Crater, 216.05f, 0f),
                new GeoFeature("Goethe", 81.1f, 308.97f, GeoFeature.Types.Crater, 317.17f, 0f),
                new GeoFeature("Goldstone Catena", -15.76f, 327.96f, GeoFeature.Types.CraterChain, 102.71f, 0f),
                new GeoFeature("Hafiz", 19.46f, 79.64f, GeoFeature.Types.Crater, 280.00f, 0f),
                new GeoFeature("Haydn", -27.18f, 288.45f, GeoFeature.Types.Crater, 251.04f, 0f),
                new GeoFeature("Haystack Catena", 4.32f, 313.61f, GeoFeature.Types.CraterChain, 274.02f, 0f),
                new GeoFeature("Homer", -1.26f, 323.42f, GeoFeature.Types.Crater, 318.70f, 0f),
                new GeoFeature("Kuiper", -11.35f, 328.77f, GeoFeature.Types.Crater, 62.32f, 0f),
                new GeoFeature("Kunisada", 1.37f, 113.02f, GeoFeature.Types.Crater, 241.45f, 0f),
                new GeoFeature("Matisse", -23.83f, 269.95f, GeoFeature.Types.Crater, 189.04f, 0f),
                new GeoFeature("Mendes Pinto", -61.65f, 342.43f, GeoFeature.Types.Crater, 192.21f, 0f),
                new LandingSite("Messenger Crash Site", 54.4f, -149.9f, Countries.United_States, new DateTime(2015, 4, 30), true),
                new GeoFeature("Michelangelo", -44.92f, 250.22f, GeoFeature.Types.Crater, 229.71f, 0f),
                new GeoFeature("Monet", 44.2f, 350.21f, GeoFeature.Types.Crater, 203.10f, 0f),
                new GeoFeature("Mozart", 7.79f, 169.54f, GeoFeature.Types.Crater, 241.04f, 0f),
                new GeoFeature("Odin Planitia", 24.12f, 190f, GeoFeature.Types.LowPlain, 472.84f, 0f),
                new GeoFeature("Paestum Vallis", 60.46f, 126.51f, GeoFeature.Types.Valley, 96.15f, 0f),
                new GeoFeature("Pantheon Fossae", 30.19f, 162.83f, GeoFeature.Types.Trench, 311.49f, 0f),
                new GeoFeature("Pushkin", -65.71f, 339.25f, GeoFeature.Types.Crater, 232.1f, 0f),
                new GeoFeature("Rachmaninoff", 27.67f, 57.44f, GeoFeature.Types.Crater, 305.62f, 0f),
                new GeoFeature("Raditladi", 27.12f, 119.2f, GeoFeature.Types.Crater, 257.66f, 0f),
                new GeoFeature("Raphael", -20.4f, 283.69f, GeoFeature.Types.Crater, 342.15f, 0f),
                new GeoFeature("Rembrandt", -32.89f, 87.87f, GeoFeature.Types.Crater, 716.12f, 0f),
                new GeoFeature("Renoir", -18.33f, 308.16f, GeoFeature.Types.Crater, 219.88f, 0f),
                new GeoFeature("Rodin", 21.7f, 341.2f, GeoFeature.Types.Crater, 230.65f, 0f),
                new GeoFeature("Rustaveli", 52.39f, 82.76f, GeoFeature.Types.Crater, 200.50f, 0f),
                new GeoFeature("Sanai", -13.46f, 353.32f, GeoFeature.Types.Crater, 490.48f, 0f),
                new GeoFeature("Schiaparelli Dorsum", 23.26f, 195.7f, GeoFeature.Types.Ridge, 373.99f, 0f),
                new GeoFeature("Shakespeare", 48f, 207.75f, GeoFeature.Types.Crater, 399.06f, 0f),
                new GeoFeature("Sholem Aleichem", 50.91f, 269.67f, GeoFeature.Types.Crater, 195.57f, 0f),
                new GeoFeature("Sobkou Planitia", 39f, 231.98f, GeoFeature.Types.LowPlain, 1128.43f, 0f),
                new GeoFeature("Suisei Planitia", 60.88f, 212.19f, GeoFeature.Types.LowPlain, 568.53f, 0f),
                new GeoFeature("Timgad Vallis", 60.8f, 116.9f, GeoFeature.Types.Valley, 116.4f, 0f),
                new GeoFeature("Tir Planitia", -1.04f, 183.31f, GeoFeature.Types.LowPlain, 753.63f, 0f),
                new GeoFeature("Tolstoj", -16.24f, 195.34f, GeoFeature.Types.Crater, 355.55f, 0f),
                new GeoFeature("Valmiki", -23.53f, 218.74f, GeoFeature.Types.Crater, 209.58f, 0f),
                new GeoFeature("Van Eyck", 43.13f, 200.63f, GeoFeature.Types.Crater, 271.18f, 0f),
                new GeoFeature("Vieira da Silva", 1.56f, 236.66f, GeoFeature.Types.Crater, 273.84f, 0f),
                new GeoFeature("Vivaldi", 13.73f, 274.13f, GeoFeature.Types.Crater, 213.82f, 0f),
                new GeoFeature("Vyasa", 49.8f, 275.38f, GeoFeature.Types.Crater, 296.8f, 0f),
                new GeoFeature("Wren", 24.85f, 324.03f, GeoFeature.Types.Crater, 204.28f, 0f),
            };

            // Each call allocates and returns a new array, so a caller may sort or filter it in
            // place without changing what later calls return.
            return surfaceDetails;
        }
    }
}

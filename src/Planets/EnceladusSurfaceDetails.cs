/*
 * Supplies a fixed table of named surface features through the ISurfaceDetailData interface, so a
 * caller holding that interface gets this table without knowing the concrete class. GetData is the
 * only entry point. It builds an array literal of GeoFeature objects and returns it typed as
 * SurfaceDetail, with no input, no shared state and no required call order. Every row passes a
 * name, two numbers, a GeoFeature.Types value, a size-like number and a trailing 0. Nothing here
 * reads, filters or validates those values, so any checking rests with the GeoFeature constructor.
 */
namespace Planets
{
    /// <summary>
    /// Has no fields and no constructor of its own, so every instance is interchangeable and holds
    /// nothing between calls. The whole table lives inside GetData, which means adding or changing
    /// a row touches only that method.
    /// </summary>
    public class EnceladusSurfaceDetails: ISurfaceDetailData
    {
        /// <summary>
        /// Builds the table from scratch each time it runs, because the array creation and all 86
        /// GeoFeature constructions sit inside the method body. Results from two calls share no
        /// elements, so a caller that overwrites, reorders or nulls an element changes only its own
        /// array. The next call still yields the full original table. Each call therefore costs one
        /// array plus 86 feature objects.
        /// </summary>
        public SurfaceDetail[] GetData()
        {
            // The array is declared as SurfaceDetail while every element is a GeoFeature, so
            // callers that need GeoFeature.Types must cast or type-test each element. Rows are
            // written in name order, but nothing here sorts or indexes them. The first number runs
            // from -86.91 (Baghdad Sulcus) to 81.12 (Gharib), and the second from 1.4 (Al Medinah
            // Sulci) to 358.77 (Samad). The fifth runs from 4.3 (Sharrkan) to 360 (Samarkand
            // Sulci), and the last argument is .0f in every row.
            SurfaceDetail[] surfaceDetails = new SurfaceDetail[]{
            new GeoFeature ("Ahmad", 57.87f, 49.98f, GeoFeature.Types.Crater, 18.13f, .0f),
            new GeoFeature ("Ajib", 61.68f, 120.61f, GeoFeature.Types.Crater, 15.68f, .0f),
            new GeoFeature ("Al Bakbuk", 5.26f, 168.38f, GeoFeature.Types.Crater, 9.2f, .0f),
            new GeoFeature ("Al Fakik", 35.52f, 53.45f, GeoFeature.Types.Crater, 15.2f, .0f),
            new GeoFeature ("Al Haddar", 50.48f, 159.22f, GeoFeature.Types.Crater, 15.08f, .0f),
            new GeoFeature ("Al Kuz", -18.88f, 181.34f, GeoFeature.Types.Crater, 10.15f, .0f),
            new GeoFeature ("Al Medinah Sulci", -50.7f, 1.4f, GeoFeature.Types.Furrow, 117.5f, .0f),
            new GeoFeature ("Al Mustazi", -21.09f, 158.25f, GeoFeature.Types.Crater, 9.98f, .0f),
            new GeoFeature ("Al Yaman Sulci", 9.7f, 168.2f, GeoFeature.Types.Furrow, 177.9f, .0f),
            new GeoFeature ("Aladdin", 62.69f, 337.86f, GeoFeature.Types.Crater, 30.53f, .0f),
            new GeoFeature ("Alexandria Sulcus", -75.63f, 222.44f, GeoFeature.Types.Furrow, 111f, .0f),
            new GeoFeature ("Ali Baba", 56.84f, 342.49f, GeoFeature.Types.Crater, 34.09f, .0f),
            new GeoFeature ("Anbar Fossae", -8.76f, 36.68f, GeoFeature.Types.Trench, 165f, .0f),
            new GeoFeature ("Andalus Sulci", 29.1f, 280.9f, GeoFeature.Types.Furrow, 162f, .0f),
            new GeoFeature ("Ayyub", 38.58f, 64.98f, GeoFeature.Types.Crater, 17.45f, .0f),
            new GeoFeature ("Aziz", 17.73f, 11.51f, GeoFeature.Types.Crater, 10.52f, .0f),
            new GeoFeature ("Baghdad Sulcus", -86.91f, 129.46f, GeoFeature.Types.Furrow, 176f, .0f),
            new GeoFeature ("Bahman", 14.7f, 298.63f, GeoFeature.Types.Crater, 10.56f, .0f),
            new GeoFeature ("Bassorah Fossa", 39.8f, 340.1f, GeoFeature.Types.Trench, 75f, .0f),
            new GeoFeature ("Behram", -15.43f, 178.51f, GeoFeature.Types.Crater, 13.29f, .0f),
            new GeoFeature ("Bishangarh Fossae", -24f, 134.2f, GeoFeature.Types.Trench, 163f, .0f),
            new GeoFeature ("Bulak Sulcus", 16.67f, 250.68f, GeoFeature.Types.Furrow, 49.42f, .0f),
            new GeoFeature ("Cairo Sulcus", -81.62f, 205.52f, GeoFeature.Types.Furrow, 165f, .0f),
            new GeoFeature ("Camphor Sulcus", -70.78f, 210.6f, GeoFeature.Types.Furrow, 77f, .0f),
            new GeoFeature ("Cashmere Sulci", -52.07f, 63.94f, GeoFeature.Types.Furrow, 260f, .0f),
            new GeoFeature ("Cufa Dorsa", 3.19f, 73.83f, GeoFeature.Types.Ridge, 90f, .0f),
            new GeoFeature ("Dalilah", 51.55f, 110.35f, GeoFeature.Types.Crater, 15.51f, .0f),
            new GeoFeature ("Damascus Sulcus", -80.59f, 74.13f, GeoFeature.Types.Furrow, 125f, .0f),
            new GeoFeature ("Daryabar Fossa", 9.65f, 354.58f, GeoFeature.Types.Trench, 200f, .0f),
            new GeoFeature ("Diyar Planitia", -13.4f, 108.05f, GeoFeature.Types.LowPlain, 325f, .0f),
            new GeoFeature ("Duban", 58.07f, 78.74f, GeoFeature.Types.Crater, 18.73f, .0f),
            new GeoFeature ("Dunyazad", 41.51f, 157.96f, GeoFeature.Types.Crater, 30.81f, .0f),
            new GeoFeature ("Ebony Dorsum", 5.74f, 79.46f, GeoFeature.Types.Ridge, 70f, .0f),
            new GeoFeature ("Fitnah", 45.39f, 70.01f, GeoFeature.Types.Crater, 15.54f, .0f),
            new GeoFeature ("Ghanim", 38.74f, 79.22f, GeoFeature.Types.Crater, 14.18f, .0f),
            new GeoFeature ("Gharib", 81.12f, 118.85f, GeoFeature.Types.Crater, 26f, .0f),
            new GeoFeature ("Hamah Sulci", 27.26f, 54f, GeoFeature.Types.Furrow, 164f, .0f),
            new GeoFeature ("Harran Sulci", 26.39f, 114.07f, GeoFeature.Types.Furrow, 291f, .0f),
            new GeoFeature ("Harun", 36.47f, 134.26f, GeoFeature.Types.Crater, 14.58f, .0f),
            new GeoFeature ("Hassan", -31.57f, 171.09f, GeoFeature.Types.Crater, 15.27f, .0f),
            new GeoFeature ("Hisham", 48.25f, 79.59f, GeoFeature.Types.Crater, 21.4f, .0f),
            new GeoFeature ("Isbanir Fossa", 11.3f, 1.74f, GeoFeature.Types.Trench, 170f, .0f),
            new GeoFeature ("Ishak", 47.6f, 134.98f, GeoFeature.Types.Crater, 13.84f, .0f),
            new GeoFeature ("Jaafar", 34.6f, 22.44f, GeoFeature.Types.Crater, 10.15f, .0f),
            new GeoFeature ("Jansha", -30.65f, 202.6f, GeoFeature.Types.Crater, 10.8f, .0f),
            new GeoFeature ("Julnar", 53.76f, 12.91f, GeoFeature.Types.Crater, 17.32f, .0f),
            new GeoFeature ("Kamar", -40.62f, 327.75f, GeoFeature.Types.Crater, 19.55f, .0f),
            new GeoFeature ("Kasim", 42.35f, 186.95f, GeoFeature.Types.Crater, 10.53f, .0f),
            new GeoFeature ("Kaukaban Fossae", 33f, 94f, GeoFeature.Types.Trench, 83.4f, .0f),
            new GeoFeature ("Khorasan Fossa", -19f, 123.13f, GeoFeature.Types.Trench, 290f, .0f),
            new GeoFeature ("Khusrau", -4.1f, 174.14f, GeoFeature.Types.Crater, 12.4f, .0f),
            new GeoFeature ("Labtayt Sulci", -27.69f, 73.92f, GeoFeature.Types.Furrow, 162f, .0f),
            new GeoFeature ("Lahej Sulci", -10.89f, 58f, GeoFeature.Types.Furrow, 150f, .0f),
            new GeoFeature ("Maaruf", -37.16f, 26.42f, GeoFeature.Types.Crater, 7.02f, .0f),
            new GeoFeature ("Makran Sulci", -54.4f, 224.2f, GeoFeature.Types.Furrow, 170.5f, .0f),
            new GeoFeature ("Marjanah", 38.2f, 56.99f, GeoFeature.Types.Crater, 12.95f, .0f),
            new GeoFeature ("Masrur", 66.27f, 65.73f, GeoFeature.Types.Crater, 15.13f, .0f),
            new GeoFeature ("Misr Sulci", 18f, 160.3f, GeoFeature.Types.Furrow, 109.8f, .0f),
            new GeoFeature ("Morgiana", 31.75f, 163.83f, GeoFeature.Types.Crater, 15.4f, .0f),
            new GeoFeature ("Mosul Sulci", -58.1f, 23.27f, GeoFeature.Types.Furrow, 60f, .0f),
            new GeoFeature ("Musa", 73.85f, 348.41f, GeoFeature.Types.Crater, 21.81f, .0f),
            new GeoFeature ("Mustafa", -30.76f, 175.05f, GeoFeature.Types.Crater, 15.54f, .0f),
            new GeoFeature ("Omar", 17.89f, 86.03f, GeoFeature.Types.Crater, 11.54f, .0f),
            new GeoFeature ("Otbah", -40.03f, 200.2f, GeoFeature.Types.Crater, 10.02f, .0f),
            new GeoFeature ("Parwez", 22.95f, 334.44f, GeoFeature.Types.Crater, 13.49f, .0f),
            new GeoFeature ("Peri Banu", 62.04f, 40.86f, GeoFeature.Types.Crater, 14.89f, .0f),
            new GeoFeature ("Perizadah", -21.12f, 204.89f, GeoFeature.Types.Crater, 10.43f, .0f),
            new GeoFeature ("Rayya", -32.41f, 181.12f, GeoFeature.Types.Crater, 9.54f, .0f),
            new GeoFeature ("Sabur", -23.9f, 63.82f, GeoFeature.Types.Crater, 7.53f, .0f),
            new GeoFeature ("Salih", -5.99f, 355.6f, GeoFeature.Types.Crater, 4.41f, .0f),
            new GeoFeature ("Samad", 61.69f, 358.77f, GeoFeature.Types.Crater, 14.98f, .0f),
            new GeoFeature ("Samaria Fossa", 26.89f, 134.83f, GeoFeature.Types.Trench, 190.09f, .0f),
            new GeoFeature ("Samaria Rupes", 26.86f, 134.87f, GeoFeature.Types.Escarpment, 193.35f, .0f),
            new GeoFeature ("Samarkand Sulci", 30f, 32.5f, GeoFeature.Types.Furrow, 360f, .0f),
            new GeoFeature ("Sarandib Planitia", 10.23f, 48.18f, GeoFeature.Types.LowPlain, 165f, .0f),
            new GeoFeature ("Shahrazad", 46.5f, 158.4f, GeoFeature.Types.Crater, 19.91f, .0f),
            new GeoFeature ("Shahryar", 57.71f, 133.31f, GeoFeature.Types.Crater, 24f, .0f),
            new GeoFeature ("Shakashik", -17.59f, 178.74f, GeoFeature.Types.Crater, 8.5f, .0f),
            new GeoFeature ("Sharrkan", 16.42f, 58.09f, GeoFeature.Types.Crater, 4.3f, .0f),
            new GeoFeature ("Shiraz Sulcus", -57.2f, 320.6f, GeoFeature.Types.Furrow, 80f, .0f),
            new GeoFeature ("Shirin", -2.27f, 187.18f, GeoFeature.Types.Crater, 8.84f, .0f),
            new GeoFeature ("Sind Sulci", -16.4f, 252.7f, GeoFeature.Types.Furrow, 116f, .0f),
            new GeoFeature ("Sindbad", 66.97f, 148.39f, GeoFeature.Types.Crater, 29.44f, .0f),
            new GeoFeature ("Yunan", 53.95f, 74.21f, GeoFeature.Types.Crater, 19.52f, .0f),
            new GeoFeature ("Zaynab", 69.52f, 333.03f, GeoFeature.Types.Crater, 23.8f, .0f),
            new GeoFeature ("Zumurrud", -22.23f, 177.95f, GeoFeature.Types.Crater, 20.8f, .0f)
            };

            // Returns the local array itself, with no copy made. The result is never null and
            // always holds the 86 rows above. Samaria Fossa and Samaria Rupes lie within 0.04 of
            // each other in both leading numbers, yet they carry different names and types (Trench
            // and Escarpment). They are therefore two distinct entries that matching by position
            // alone cannot tell apart.
            return surfaceDetails;
        }
    }
}

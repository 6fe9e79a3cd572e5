/*
 * Supplies a fixed table of 70 named surface features through the ISurfaceDetailData interface,
 * one GeoFeature per entry, each tagged as a crater, mountain, region or land mass. The class
 * holds no fields, so all of its data comes from the array literal in GetData, and nothing has to
 * be set up or called first. Each call to GetData builds a new array of new GeoFeature objects, so
 * a caller can sort, filter or overwrite what it receives without changing what later calls
 * return. The entries are listed in alphabetical order by name, and that is the only ordering the
 * table keeps.
 */
using UnityEngine;

namespace Planets
{
	/// <summary>
	/// Has no state of its own, so every instance returns the same contents and a single instance
	/// can be reused for as many GetData calls as needed.
	/// </summary>
	public class IapetusSurfaceDetails: ISurfaceDetailData
	{
		/// <summary>
		/// Empty because there is nothing to set up; all values are written directly into the array
		/// that GetData builds.
		/// </summary>
		public IapetusSurfaceDetails ()
		{
		}

		/// <summary>
		/// Gets its result by building the array literal below on every call rather than caching
		/// it, which keeps callers from sharing one mutable array at the cost of 70 allocations per
		/// call.
		/// </summary>
		public SurfaceDetail[] GetData()
		{
			// Every entry passes 0f as the sixth argument and false as the seventh, so only the
			// name, the two numbers after it, the type and the fifth argument differ between
			// features. All nine Mountain entries have 0f as the second argument. Cassini Regio is
			// the only Region entry and the only one whose fifth argument is 0f. Every other entry
			// has a positive fifth argument, from 0.06f for Escremiz up to 2300f for Saragossa
			// Terra. Across the table the second argument runs from -64.4f to 76f and the third
			// from 2f to 358.6f. A new entry goes in its alphabetical place to keep the list
			// ordered.
			return new SurfaceDetail[]{
				new GeoFeature( "Abisme", 37.53f, 267.08f, GeoFeature.Types.Crater, 767.74f, 0f, false ),
				new GeoFeature( "Acelin", 42.7f, 205.1f, GeoFeature.Types.Crater, 38f, 0f, false ),
				new GeoFeature( "Adelroth", 6.6f, 176.4f, GeoFeature.Types.Crater, 57f, 0f, false ),
				new GeoFeature( "Almeric", 53.4f, 84f, GeoFeature.Types.Crater, 43f, 0f, false ),
				new GeoFeature( "Anseis", -40.7f, 69.2f, GeoFeature.Types.Crater, 48f, 0f, false ),
				new GeoFeature( "Astor", 14.9f, 38.8f, GeoFeature.Types.Crater, 122f, 0f, false ),
				new GeoFeature( "Baligant", 16.4f, 135.1f, GeoFeature.Types.Crater, 66f, 0f, false ),
				new GeoFeature( "Basan", 33.3f, 165.3f, GeoFeature.Types.Crater, 76f, 0f, false ),
				new GeoFeature( "Basbrun", -52f, 248.2f, GeoFeature.Types.Crater, 80f, 0f, false ),
				new GeoFeature( "Basile", -0.7f, 172.1f, GeoFeature.Types.Crater, 6f, 0f, false ),
				new GeoFeature( "Berenger", 62.1f, 140.3f, GeoFeature.Types.Crater, 84f, 0f, false ),
				new GeoFeature( "Besgun", 76f, 50.2f, GeoFeature.Types.Crater, 56f, 0f, false ),
				new GeoFeature( "Bevon", 70.7f, 267f, GeoFeature.Types.Crater, 48f, 0f, false ),
				new GeoFeature( "Bramimond", 38f, 182f, GeoFeature.Types.Crater, 200f, 0f, false ),
				new GeoFeature( "Carcassone Montes", 0f, 143.3f, GeoFeature.Types.Mountain, 740f, 0f, false ),
				new GeoFeature( "Cassini Regio", -28.1f, 267.4f, GeoFeature.Types.Region, 0f, 0f, false ),
				new GeoFeature( "Charlemagne", 55f, 101.2f, GeoFeature.Types.Crater, 95f, 0f, false ),
				new GeoFeature( "Clarin", 18.3f, 288.4f, GeoFeature.Types.Crater, 84f, 0f, false ),
				new GeoFeature( "Climborin", 30.4f, 243.1f, GeoFeature.Types.Crater, 49f, 0f, false ),
				new GeoFeature( "Cordova Mons", 0f, 153.8f, GeoFeature.Types.Mountain, 85f, 0f, false ),
				new GeoFeature( "Corsablis", 0.9f, 245.8f, GeoFeature.Types.Crater, 73f, 0f, false ),
				new GeoFeature( "Dapamort", 36.6f, 275.1f, GeoFeature.Types.Crater, 49f, 0f, false ),
				new GeoFeature( "Engelier", -40.5f, 95.3f, GeoFeature.Types.Crater, 504f, 0f, false ),
				new GeoFeature( "Escremiz", 1.6f, 186.5f, GeoFeature.Types.Crater, 0.06f, 0f, false ),
				new GeoFeature( "Eudropin", 0.9f, 139.3f, GeoFeature.Types.Crater, 42f, 0f, false ),
				new GeoFeature( "Falsaron", 33.8f, 277.4f, GeoFeature.Types.Crater, 424f, 0f, false ),
				new GeoFeature( "Ganelon", -44.3f, 340.2f, GeoFeature.Types.Crater, 230f, 0f, false ),
				new GeoFeature( "Garlon", -3.2f, 119.5f, GeoFeature.Types.Crater, 47f, 0f, false ),
				new GeoFeature( "Gayne Mons", 0f, 184f, GeoFeature.Types.Mountain, 65f, 0f, false ),
				new GeoFeature( "Geboin", 58.6f, 186.6f, GeoFeature.Types.Crater, 81f, 0f, false ),
				new GeoFeature( "Gerin", -45.6f, 127f, GeoFeature.Types.Crater, 445f, 0f, false ),
				new GeoFeature( "Godefroy", 71.9f, 110.9f, GeoFeature.Types.Crater, 63f, 0f, false ),
				new GeoFeature( "Grandoyne", 17.7f, 145.5f, GeoFeature.Types.Crater, 65f, 0f, false ),
				new GeoFeature( "Haltile Mons", 0f, 169.6f, GeoFeature.Types.Mountain, 45f, 0f, false ),
				new GeoFeature( "Hamon", 10.6f, 90f, GeoFeature.Types.Crater, 96f, 0f, false ),
				new GeoFeature( "Ivon", 18f, 45f, GeoFeature.Types.Crater, 100f, 0f, false ),
				new GeoFeature( "Johun", 12.4f, 276.6f, GeoFeature.Types.Crater, 64f, 0f, false ),
				new GeoFeature( "Jurfaleu", 13f, 357.5f, GeoFeature.Types.Crater, 107f, 0f, false ),
				new GeoFeature( "Lorant", 65.2f, 200.2f, GeoFeature.Types.Crater, 44f, 0f, false ),
				new GeoFeature( "Malprimis", -15.2f, 241.8f, GeoFeature.Types.Crater, 377f, 0f, false ),
				new GeoFeature( "Malun", 5.9f, 318.7f, GeoFeature.Types.Crater, 121f, 0f, false ),
				new GeoFeature( "Margaris", 27.7f, 224.2f, GeoFeature.Types.Crater, 75f, 0f, false ),
				new GeoFeature( "Marsilion", 39.2f, 183.9f, GeoFeature.Types.Crater, 136f, 0f, false ),
				new GeoFeature( "Matthay", -3.5f, 172.6f, GeoFeature.Types.Crater, 58f, 0f, false ),
				new GeoFeature( "Milon", 67.9f, 89.8f, GeoFeature.Types.Crater, 119f, 0f, false ),
				new GeoFeature( "Naimon", 9.3f, 30.7f, GeoFeature.Types.Crater, 244f, 0f, false ),
				new GeoFeature( "Nevelon", -33.2f, 163f, GeoFeature.Types.Crater, 49f, 0f, false ),
				new GeoFeature( "Ogier", 42.5f, 84.9f, GeoFeature.Types.Crater, 100f, 0f, false ),
				new GeoFeature( "Oliver", 62.5f, 159.2f, GeoFeature.Types.Crater, 113f, 0f, false ),
				new GeoFeature( "Othon", 33.3f, 12.2f, GeoFeature.Types.Crater, 86f, 0f, false ),
				new GeoFeature( "Pinabel", -39f, 327f, GeoFeature.Types.Crater, 83f, 0f, false ),
				new GeoFeature( "Priamon", 1.5f, 173f, GeoFeature.Types.Crater, 17f, 0f, false ),
				new GeoFeature( "Rabel", -64.4f, 193.8f, GeoFeature.Types.Crater, 91f, 0f, false ),
				new GeoFeature( "Roland", 73.3f, 334.8f, GeoFeature.Types.Crater, 144f, 0f, false ),
				new GeoFeature( "Roncevaux Terra", 37f, 120.5f, GeoFeature.Types.LandMass, 1284f, 0f, false ),
				new GeoFeature( "Rugis", -0.1f, 261f, GeoFeature.Types.Crater, 19f, 0f, false ),
				new GeoFeature( "Samson", 6.5f, 61.4f, GeoFeature.Types.Crater, 33f, 0f, false ),
				new GeoFeature( "Saragossa Terra", -45f, 180f, GeoFeature.Types.LandMass, 2300f, 0f, false ),
				new GeoFeature( "Seville Mons", 0f, 13.7f, GeoFeature.Types.Mountain, 69f, 0f, false ),
				new GeoFeature( "Sorence  Mons", 0f, 166.3f, GeoFeature.Types.Mountain, 46f, 0f, false ),
				new GeoFeature( "Thierry", -55f, 352f, GeoFeature.Types.Crater, 110f, 0f, false ),
				new GeoFeature( "Tibbald", 57f, 2f, GeoFeature.Types.Crater, 160f, 0f, false ),
				new GeoFeature( "Timozel", -9.9f, 147.7f, GeoFeature.Types.Crater, 58f, 0f, false ),
				new GeoFeature( "Toledo Montes", 0f, 224f, GeoFeature.Types.Mountain, 1100f, 0f, false ),
				new GeoFeature( "Torleu", -0.2f, 171.6f, GeoFeature.Types.Crater, 8f, 0f, false ),
				new GeoFeature( "Tortelosa Montes", 0f, 295.3f, GeoFeature.Types.Mountain, 294f, 0f, false ),
				new GeoFeature( "Turgis", 16.9f, 331.6f, GeoFeature.Types.Crater, 580f, 0f, false ),
				new GeoFeature( "Turpin", 47.7f, 358.6f, GeoFeature.Types.Crater, 87f, 0f, false ),
				new GeoFeature( "Valdebron", 29.6f, 255.6f, GeoFeature.Types.Crater, 49f, 0f, false ),
				new GeoFeature( "Valterne Mons", 0f, 189.4f, GeoFeature.Types.Mountain, 50f, 0f, false )
			};
		}
	}
}

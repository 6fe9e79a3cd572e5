/*
 * Groups information element types under one category, whose display name is looked up in saNames
 * by the enum value.
 */
using System.Collections.Generic;

namespace UserInterface
{
	public class InformationCategory
	{
		private Types meType;
		private List<InformationElementTypes> maInformationElementTypes;

		
		public InformationCategory(Types type)
		{
			meType = type;
			maInformationElementTypes = new List<InformationElementTypes>();
		}
		public enum Types
		{
			Classification,
			Characteristics,
			System,
			Distance,
			Metrics,
			Position

		};
		
		/// <summary>
		/// Entries follow Types order one to one, so Position displays as "Where To Look"; adding a
		/// Types member without a name here makes name throw IndexOutOfRangeException.
		/// </summary>
		private static string[] saNames = { "Classification", "Characteristics", "System", "Distance", "Metrics", "Where To Look" };
		public Types type
		{ get { return meType; } }
		
		public List<InformationElementTypes> informationElementTypes
		{ get { return maInformationElementTypes; } }
		
		public void Add(InformationElementTypes informationElement)
		{
			maInformationElementTypes.Add(informationElement);
		}
		
		public string name
		{ get { return saNames[(int)meType]; } }
	}
}

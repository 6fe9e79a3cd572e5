using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// <para>Encapsulates star renderering properties and selection/information availability for a visible star.</para>
/// </summary>
public class SelectableStar : SelectableObject, ISelectableObject
{
	// for accessing the spectrum codes for associating graphical info for display,
	// in cases where graphics don't exist for the particular star classification.
	public enum StarTypes : int
	{
		RedDwarf, // aka a Sub-dwarf
		BrownDwarf,
		YellowMainSequence,
		RedGiant,
		BlueGiant,
		RedSuperGiant,
		BlueSuperGiant,
		RedHyperGiant,
		BlueHyperGiant
	}
	
	private const string DEFAULT_OBJECT_DESCRIPTION = "Star";
	private static SelectableStar sSelectedStarCache = null;
	
	// convert spectral class into numeric for easy comparisons
	private static string[] saCategoryNumerals = new string[]{ "VII", "III", "II", "IV", "VI", "V", "0", "I" };
	
	// localization keys are used for indexing here
	private static string[] saCategoryKeys = new string[]{ "white dwarf", "giant", "bright giant",
		"sub-giant", "sub-dwarf", "main sequence", "hyper giant", "super giant" };
	
	private static Vector3 remapRenderPosition(Vector3 position)
	{
		return SystemScaleManager.GetDistantScaleDistanceProperties().RemapPosition(position);
	}
	
	private Star mStar;
	private double mdDistance;
	private float mfAppMag;
	
	/// <summary>
	/// The base position is the remapped render position, and the last argument is the
	/// render-position length scaled by 1e-06.
	/// </summary>
	public SelectableStar(Star star) : base(StarNames.GetNameForStar(star.id), remapRenderPosition(star.renderPosition), star.renderPosition.magnitude * 1e-06f)
	{
		mStar = star;
		
		if(msName == null)
		{
			// Stars without a catalogue name fall back to their HIP number.
			msName = "HIP " + mStar.hip.ToString();
		}
		
		mdDistance = mStar.position.magnitude;
		mfAppMag = mStar.apparentMagnitude;
	}
	
	public Star Star
	{
		get
		{
			return mStar;
		}
	}
	
	// need to release the selected object reference to prevent further
	// circumstantial deselection
	public static void UnSelect()
	{
		if(sSelectedStarCache != null)
		{
			UserInterface.LabelManager.RemoveLabel(sSelectedStarCache);
			sSelectedStarCache = null;
		}
	}
	
	// Only one star can be selected at a time.
	public override void SetSelected(bool selected)
	{
		base.SetSelected(selected);
		
		// Clears any previously selected star's label even when this star is being deselected, so
		// only one label stays.
		UnSelect();
		
		if(selected)
		{
			UserInterface.LabelManager.AddLabel(this, 10f, false);
			UserInterface.LabelManager.SetLabelSelected(this, selected);
			sSelectedStarCache = this;
		}
	}
	
	public SelectableObjectActions GetTapAction()
	{
		return SelectableObjectActions.None;
	}
	
	/// <summary>
	/// <para>Override to provide override to default StateManager mapping to tap action</para>
	/// </summary>
	public void OnTap()
	{
		// override star single-click gesture action
		StateManager.PerformActionOnObject(GetTapAction(), this);
	}
	
	
	/// <summary>
	/// <para>Flag any elements from InformationElementTypes.Type that we want displayed,
	/// and flag InformationElementTypes.Unused for those we don't.</para>
	/// </summary>
	public InformationElementTypes[] InformationDisplayable()
	{
		List<InformationElementTypes> informationTypes = new List<InformationElementTypes>();
		
		informationTypes.Add(InformationElementTypes.BodyType);
		informationTypes.Add(InformationElementTypes.DistanceFromCurrentPlanet);
		informationTypes.Add(InformationElementTypes.AbsoluteMagnitude);
		informationTypes.Add(InformationElementTypes.ApparentMagnitude);
		
		return informationTypes.ToArray();
	}
	
	/// <summary>
	/// <para>Type of object: Star, Planet, Satellite, etc.</para>
	/// </summary>
	public string GetBodyTypeString()
	{
		if(mStar.spectrum == null)
		{
			return DEFAULT_OBJECT_DESCRIPTION;
		}
		return spectralClassDescription(mStar.spectrum);
	}
	
	
	private static string colorDescriptionKeyFromClass(char spectralClass)
	{
		switch(spectralClass)
		{
			case 'O':  return "blue";
			case 'B':  return "blue/white";
			case 'A':  return "white";
			case 'F':  return "yellow/white";
			case 'G':  return "yellow";
			case 'K':  return "orange";
			case 'M':  return "red";
			case 'L':  return "red/brown";
			case 'T':  return "brown";
			case 'Y':  return "dark brown";
			case 'S':  return "red";
			case 'C':  return "carbon";
			case 'N':  return "carbon";
			case 'W':  return "Wolf-Rayet"; // very hot star type
			default: return null;
		}
	}
	
	/// <summary>
	/// Parses a spectrum such as "G2V" into a class colour, an optional hot/cool prefix and a
	/// luminosity category. Unknown leading characters are skipped until a known class letter is
	/// found; if none is, the raw spectrum is returned.
	/// </summary>
	private static string spectralClassDescription(string spectrum)
	{
		if(spectrum.Length > 0)
		{
			string colorDescriptionKey = null;
			string categoryKey = null;
			string temperatureExtension = null;
			string descriptionPrefix = null;
			int startIndex = 0;
			string resultDescription = null;

			// read spectral class
			while(colorDescriptionKey == null && startIndex < spectrum.Length)
			{
				char spectralClass = spectrum[startIndex];
				
				colorDescriptionKey = colorDescriptionKeyFromClass(spectralClass);
				
				startIndex++;
			}
			
			if(colorDescriptionKey == null)
			{
				return spectrum;
			}
			
			// read temperature extension
			int spectralSubdivision = -1;
			if(startIndex < spectrum.Length)
			{
				char tempvaluechar = spectrum[startIndex];
				// GetNumericValue returns -1 for non-digits, so a missing subtype leaves
				// startIndex where it was.
				spectralSubdivision = (int)(char.GetNumericValue(tempvaluechar));
				if(spectralSubdivision != -1) {
					startIndex++;
					
					// Subtypes 0 and 1 read as hot, 5 and up as cool, and 2 to 4 get no prefix.
					if(spectralSubdivision < 2) {
						temperatureExtension = "hot";
					} else if(spectralSubdivision > 4) {
						temperatureExtension = "cool";
					}

					if(startIndex < spectrum.Length)
					{
						if(spectrum[startIndex] == '.')
						{
							startIndex++;
							
							// read temperature extension decimal place. ignore.
							if(startIndex < spectrum.Length)
							{
								tempvaluechar = spectrum[startIndex];
								int tempValue = (int)(char.GetNumericValue(tempvaluechar));
								if(tempValue >= 0 && tempValue < 10)
								{
									startIndex++;
								}
							}
						}
					}
				}
				
				if(temperatureExtension != null)
				{
					descriptionPrefix = temperatureExtension + " ";
				} else {
					descriptionPrefix = string.Empty;
				}
			} else
			{
				// early out
				return DEFAULT_OBJECT_DESCRIPTION;
			}
			
			// read category
			if(spectrum.Length >= startIndex)
			{
				for(int a = 0; a < saCategoryNumerals.Length; a++)
				{
					string categoryString = saCategoryNumerals[a];
					
					if(categoryString.Length + startIndex <= spectrum.Length)
					{
						if(spectrum.IndexOf(categoryString, startIndex) == startIndex)
						{
							categoryKey = saCategoryKeys[a];
							startIndex += categoryString.Length;
							break;
						}
					}
				}
				
				if(categoryKey == null)
				{
					// Without a recognised category the spectrum string is left out of the text.
					resultDescription = descriptionPrefix + colorDescriptionKey + " star";
				}
			} else
			{
				return DEFAULT_OBJECT_DESCRIPTION;
			}
			
			if(resultDescription == null) {
				resultDescription = descriptionPrefix + colorDescriptionKey + " " + categoryKey + " star" + "\n(" + spectrum + ")";
			}
			
			string finalDescription = resultDescription.FirstLetterToUpper();
			
			return finalDescription;

		} else
		{
			return DEFAULT_OBJECT_DESCRIPTION;
		}
	}
	
	public BodyTypes GetBodyType()
	{
		return BodyTypes.Star;
	}
	
	public ulong GetPopulation(double jd)
	{
		return 0;
	}
	
	/// <summary>
	/// <para>Distance from current planet in parsecs</para>
	/// </summary>
	public double GetDistanceFromCurrentPlanet(out DistanceUnits distanceUnits)
	{
		distanceUnits = DistanceUnits.Parsecs;
		return mdDistance;
	}
	
	/// <summary>
	/// <para>null if none</para>
	/// </summary>
	public string GetParentName()
	{
		return null;
	}
	
	public double GetDistanceFromParent(out DistanceUnits distanceUnits)
	{
		distanceUnits = DistanceUnits.Parsecs;
		return 0;
	}
	
	/// <summary>
	/// <para>Count of satellites orbiting around this object</para>
	/// </summary>
	public ushort GetSatelliteCount()
	{
		return 0;
	}
	
	/// <summary>
	/// <para>Order of orbit around parent -> 1, 2, 3, 4, etc.</para>
	/// </summary>
	public ushort GetOrderInSystem()
	{
		return 0;
	}
	
	/// <summary>
	/// <para>Days; Amount of time for object to complete a revolution around parent.</para>
	/// </summary>
	public double GetOrbitalPeriodDays(double jd)
	{
		return 0;
	}
	
	/// <summary>
	/// <para>In earth days; axial rotation period is aka day length. Div by 24 to cvt hrs.</para>
	/// </summary>
	public float GetRotationPeriodDays()
	{
		return 0;
	}
	
	/// <summary>
	/// <para>radius in KM</para>
	/// </summary>
	public float GetRadius()
	{
		return 0;
	}
	
	/// <summary>
	/// <para>Degrees axis is tilted from being straight up. 0 indicates no tilt.</para>
	/// </summary>
	public float GetAxialTilt()
	{
		return 0;
	}
	
	public float GetApparentMagnitude()
	{
		return mfAppMag;
	}
	
	public float GetAbsoluteMagnitude()
	{
		return mStar.absMag;
	}
}

/*
 * Splits one delimited line into fields and hands them out through a cursor. Each Get call
 * consumes the next field and advances the cursor, Reset or SetIndex moves it, and the indexer
 * reads a field without moving it. Reading past the last field throws.
 */
using System;
using System.Globalization;
using UnityEngine;

public class DataString {
    
    private int miIndex;
	private string[] msDataComponents;
    
	public DataString(string dataLine) : this(dataLine, ',') {}
	
    public DataString(string dataLine, char seperator) {
		msDataComponents = dataLine.Split(seperator);
    }
	
	public void Reset() {
		miIndex = 0;
	}
	
	public void SetIndex(int index) {
		miIndex = index;
	}
	
	public double GetDouble() {
		return Double.Parse(getNextComponent(), CultureInfo.InvariantCulture);
	}
	
	public float GetFloat() {
		return float.Parse(getNextComponent(), CultureInfo.InvariantCulture);
	}
	
	public int GetInt() {
		// Unlike the float and double readers, this parses with the current culture, not the
		// invariant one.
		return int.Parse(getNextComponent());
	}
	
	public Vector3 GetVector3() {
		return new Vector3(float.Parse(getNextComponent(), CultureInfo.InvariantCulture),
		                   float.Parse(getNextComponent(), CultureInfo.InvariantCulture),
		                   float.Parse(getNextComponent(), CultureInfo.InvariantCulture));
	}
	
	public Vector3Double GetVector3Double() {
		return new Vector3Double(Double.Parse(getNextComponent(), CultureInfo.InvariantCulture),
		                   		 Double.Parse(getNextComponent(), CultureInfo.InvariantCulture),
		                   		 Double.Parse(getNextComponent(), CultureInfo.InvariantCulture));
	}
	
	public string GetString() {
		return getNextComponent();
	}
	
	private string getNextComponent() {
		return msDataComponents[miIndex++];
	}
	
	public string this[int index] {
		get {
			return msDataComponents[index];
		}
	}
	
	//get
	public bool IsValid {
		get {
			// True once the separator occurs at least once, since Split yields at least one
			// element; an empty line gives one empty field and is invalid.
			return msDataComponents.Length > 1;	
		}
		
	}
	
	public static explicit operator DataString(string s) {
		DataString dataString = new DataString(s);
		return dataString;
	}
}

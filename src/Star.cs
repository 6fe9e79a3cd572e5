using UnityEngine;

public struct Star
{	
	private readonly uint miID;
	private readonly uint miHip;
	private readonly uint miHD;
	private readonly ushort miHR;
	private readonly string msGliese;
	private readonly string msBayerFlamsteed;
	private readonly float mfAbsMag;
	private readonly string msSpectrum;
	
	private readonly Vector3 mvPosition;

	// stores the render position calculated by the star cell so star rendering can
	// be transitioned from skyview to other scales easily
	private Vector3 mvRenderPosition;
	
	private int miStarCellIndexX;
	private int miStarCellIndexY;
	
	private float mfBrightness;
	
	public Star(uint id, uint hip, uint hd, ushort hr,
				string gliese, string bayerFlamsteed,
				float absMag, string spectrum,
				Vector3 rawPosition)
	{
		miID = id;
		miHip = hip;
		miHD = hd;
		miHR = hr;
		
		msGliese = gliese;
		msBayerFlamsteed = bayerFlamsteed;
		
		mfAbsMag = absMag;
		msSpectrum = spectrum;
		
		// NOTE this is required to transition from CSV input right
		// handed coordinate system to Unity here.
		mvPosition = new Vector3(-rawPosition.x, rawPosition.z, -rawPosition.y);
		mvRenderPosition = Vector3.zero;
		
		miStarCellIndexX = 0;
		miStarCellIndexY = 0;
		
		mfBrightness = 0f;
	}
	
	/// <summary>
	/// Default struct: null strings, zero id and a zero position, so its dec and apparentMagnitude
	/// are not finite.
	/// </summary>
	private static Star sNullStar = new Star();
	public static Star NullStar
	{
		get
		{
			return sNullStar;
		}
	}

	public uint id
	{
		get
		{
			return miID;
		}
	}
	
    public uint hip
    {
        get
        {
            return miHip;
        }
    }
	
	public Vector3 position
	{
		get
		{
			return mvPosition;
		}
	}
	
	public Vector3 renderPosition
	{
		get
		{
			return mvRenderPosition;
		}
		set
		{
			mvRenderPosition = value;
		}
	}
	
	public string spectrum
	{
		get
		{
			return msSpectrum;
		}
	}
	
	public float absMag
	{
		get
		{
			return mfAbsMag;
		}
	}
	
	public float apparentMagnitude
	{
		get
		{
			// Parsecs are used here to be technically correct
			return mfAbsMag + 5.0f * (Mathf.Log10(mvPosition.magnitude) - 1.0f);
		}
	}
	
	public float brightness
	{
		get
		{
			return mfBrightness;
		}
		set
		{
			mfBrightness = value;
		}
	}
	
	public void SetCellIndices(int x, int y)
	{
		miStarCellIndexX = x;
		miStarCellIndexY = y;
	}

	/** star declination in degrees */
	public float dec {
		get {
			float dist = mvPosition.magnitude;
			// Polar angle from +y; a zero position gives NaN.
			float theta = Mathf.Acos(mvPosition.y / dist);
			
			// convert polar angle to the -90 -> 90 range
			return -((theta * Mathf.Rad2Deg) - 90);
		}
	}

	/** star right ascension in degrees */
	public float ra {
		get {
			
			float alpha;
			
			// Quadrant-corrected atan of z/x covering -90 to 270 degrees; x = 0 is handled apart
			// to avoid dividing by zero.
			if(position.x < 0f) {
				alpha = Mathf.Atan(position.z / position.x) + Mathf.PI;
			} else if(position.x > 0f) {
				alpha = Mathf.Atan(position.z / position.x);
			} else if(position.z > 0f) {
				alpha = Mathf.PI * 0.5f;
			} else {
				alpha = -Mathf.PI * 0.5f;
			}
			
			float finalDegrees = Mathf.Rad2Deg * alpha;
			
			// convert to the 0 -> 360 range and shift over by 180 degrees
			if(finalDegrees < 0f) {
				finalDegrees += 360f;
			}
			
			// After the shift a value of exactly 360 is kept rather than wrapped to 0.
			finalDegrees += 180f;
			
			if(finalDegrees > 360f) {
				finalDegrees -= 360f;
			}
			
			return finalDegrees;
		}
	}
}

/*
 * Plain value type grouping seven atmosphere parameters; the constructor copies each argument into
 * the field of the same name and does no checks.
 */
using UnityEngine;

public struct AdvancedAtmosphere
{
	public float hdrExposure;
	public Vector3 waveLength;
	public float ESun;
	public float kr;
	public float km;
	public float g;
	public float scaleDepth;
	
	public AdvancedAtmosphere(float hdrExposure, Vector3 waveLength, float ESun, float kr, float km, float g, float scaleDepth)
	{
		this.hdrExposure = hdrExposure;
		this.waveLength = waveLength;
		this.ESun = ESun;
		this.kr = kr;
		this.km = km;
		this.g = g;
		this.scaleDepth = scaleDepth;
	}
}

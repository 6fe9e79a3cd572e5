/*
 * Gathers blooms handed in through AddBloom during a frame. Update copies them into a fixed pool
 * of particles, offset by mvParticleOffset, and sends them to the inherited particle system. It
 * then empties the list, so callers must add every bloom again each frame.
 */
using UnityEngine;

public class PlanetBlooms : ParticleTransformRenderer 
{
    public struct Bloom
    {
        public Vector3 position;
        public float size;
        public Color color;
        public Bloom(Vector3 position, float size, Color color)
        {
            this.position = position;
            this.size = size;
            this.color = color;
        }
    }

	public int bloomsMaximum = 32;
	public float bloomScaleFactor = 1.0f;
	private Bloom[] maBlooms;
	private int miBloomsCount;
    
	// Use this for initialization
	void Start () 
    {        
        base.Start();
		maBlooms = new Bloom[bloomsMaximum];
		maParticles = new ParticleSystem.Particle[bloomsMaximum];
		
		for(int i = 0 ; i < bloomsMaximum ; i++)
		{
			maParticles[i].position = Vector3.zero;
			maParticles[i].size = 0;
			maParticles[i].color = Color.white;
		}
	}

	/// <summary>
	/// Size is scaled by bloomScaleFactor. At most bloomsMaximum calls may come between two
	/// Updates, because the count indexes the array sized in Start.
	/// </summary>
	public void AddBloom(Vector3 position, float size, Color color)
	{
		maBlooms[miBloomsCount] = new Bloom(position,size * bloomScaleFactor,color);
		++miBloomsCount;
	}
	
	// Update is called once per frame
	void Update () 
    {
        base.Update();
		//update data...
		
		for(int i = 0 ; i < bloomsMaximum ; i++)
		{
			if(i < miBloomsCount)
			{
				maParticles[i].position = maBlooms[i].position - mvParticleOffset;
				maParticles[i].size = maBlooms[i].size;
				maParticles[i].color = maBlooms[i].color;
			}
			else
			{
				// Unused slots are hidden with size 0, so SetParticles always gets all
				// bloomsMaximum particles.
				maParticles[i].size = 0;
			}
		}
		mParticleSystem.SetParticles(maParticles,maParticles.Length);	
		miBloomsCount = 0;
	}
}
